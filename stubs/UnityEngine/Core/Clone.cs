// Stand-in for the Unity engine's Object.Instantiate: a deep copy of a GameObject hierarchy whose component
// fields that pointed inside the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn {
	public static partial class Engine {
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> plainCache = new Dictionary<Type, bool>();

		internal static Object Clone(Object original, bool posed, Vector3 pos, Quaternion rot) {
			// A null original logs this error and gives null here, while Unity's Instantiate
			// throws an ArgumentException with the same message.
			if (!original) { Debug.LogError("The Object you want to instantiate is null."); return null; }
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).go_;
			if ((object)src == null) {
				Object o = (Object)Dup(original, map, true);
				o.dead_ = false; o.asset_ = building > 0; o.id_ = ++Object.lastId;
				return o;
			}
			defer++;
			try {
				List<Component> pairs = new List<Component>();
				GameObject root = CopyTree(src, null, map, pairs);
				foreach (Component c in pairs) CopyFields(c, map[c], map);
				root.name_ = src.name_ + "(Clone)";
				Transform st = src.transform, rt = root.transform;
				rt.lp_ = posed ? pos : st.position;
				rt.lr_ = posed ? rot : st.rotation;
				rt.ls_ = st.ls_;
				return (object)original == src ? root : (Object)map[original];
			} finally { defer--; Flush(); }
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs) {
			GameObject g = new GameObject(src.name_);
			map[src] = g;
			g.tag_ = src.tag_; g.layer = src.layer; g.active_ = src.active_;
			Transform st = src.transform, t = g.transform;
			map[st] = t;
			t.lp_ = st.lp_; t.lr_ = st.lr_; t.ls_ = st.ls_;
			t.Attach(parent);
			foreach (Component c in src.comps_) {
				if (c.dead_ || c is Transform) continue;
				Component n;
				try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
				catch (Exception) { n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType()); }
				if (c is Behaviour) ((Behaviour)n).enabled_ = ((Behaviour)c).enabled_;
				map[c] = n;
				pairs.Add(c);
				Attach(g, n);
			}
			foreach (Transform k in st.kids_) if (!k.dead_) CopyTree(k.gameObject, t, map, pairs);
			return g;
		}
		// Every instance field below the engine's own base classes (their bookkeeping is not copied).
		static FieldInfo[] Fields(Type type) {
			FieldInfo[] f;
			if (fieldCache.TryGetValue(type, out f)) return f;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
				l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = l.ToArray();
		}
		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			// Every instance field is copied, private unserialized ones and dictionaries included,
			// while Unity's Instantiate copies only serialized fields and leaves the others as the
			// new object's initializers set them.
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Dup(f.GetValue(from), map, false));
		}
		// True for values copied as they are: no references inside.
		static bool Plain(Type t) {
			bool p;
			if (plainCache.TryGetValue(t, out p)) return p;
			plainCache[t] = true;
			p = t.IsPrimitive || t.IsEnum || t.IsPointer || t == typeof(decimal) || t == typeof(string);
			if (!p && t.IsValueType) {
				p = true;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) if (!Plain(f.FieldType)) p = false;
			}
			return plainCache[t] = p;
		}
		static object Dup(object v, Dictionary<object, object> map, bool top) {
			if (v == null) return null;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			Type t = v.GetType();
			if (Plain(t)) return v;
			if (!top && (v is Object || v is Delegate || v is MemberInfo || v is YieldInstruction || v is CustomYieldInstruction)) return v;
			if (t.IsValueType) {
				object box = RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(box, Dup(f.GetValue(v), map, false));
				return box;
			}
			Array a = v as Array;
			if (a != null) {
				Array c = (Array)a.Clone();
				map[v] = c;
				if (a.Rank == 1 && !Plain(t.GetElementType()))
					for (int i = 0; i < a.Length; i++) c.SetValue(Dup(a.GetValue(i), map, false), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (object e in (IList)v) l.Add(Dup(e, map, false));
				return l;
			}
			if (v is IDictionary && t.GetConstructor(Type.EmptyTypes) != null) {
				IDictionary d = (IDictionary)Activator.CreateInstance(t);
				map[v] = d;
				foreach (DictionaryEntry e in (IDictionary)v) d[Dup(e.Key, map, false)] = Dup(e.Value, map, false);
				return d;
			}
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			map[v] = copy;
			if (v is Object) ((Object)copy).name_ = ((Object)v).name_;
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
