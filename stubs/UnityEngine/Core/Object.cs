// Stand-in for the Unity engine's Object base class (null-like when destroyed, Instantiate, Destroy, Find),
// ScriptableObject, TextAsset, SendMessageOptions and the script attributes the game uses.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine {
	public class Object {
		internal static int lastId;
		internal string name_ = "";
		internal bool dead_, asset_;
		internal int id_ = ++lastId;

		public Object() { asset_ = Engine.building > 0; }

		public virtual string name { get { return name_; } set { name_ = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.dead_; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) {
			if (o == null) return IsNull(this);
			Object x = o as Object;
			return (object)x != null && this == x;
		}
		public override int GetHashCode() { return id_; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, true, position, rotation);
		}
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (IsNull(obj)) return;
			if (Engine.IsAsset(obj)) { Debug.LogError("Destroying assets is not permitted: " + obj.name); return; }
			Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject;
			if ((object)g == null && target is Component) g = ((Component)target).gameObject;
			if (g) g.transform.root.gameObject.ddol_ = true;
		}
		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.scene) {
				// Only destroyed objects are skipped here, so inactive game objects and their
				// components are found too, unlike Unity, which leaves out inactive objects.
				if (g.dead_) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.comps_) if (!c.dead_ && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type.IsInterface || !typeof(Object).IsAssignableFrom(type) ? typeof(Object) : type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	public class ScriptableObject : Object {}

	public class TextAsset : Object {
		string str;
		internal TextAsset(string name, byte[] bytes) {
			this.name = name;
			str = System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
		}
		public string text { get { return str; } }
		public override string ToString() { return str; }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	// Attributes: only read by the editor.
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute {}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute {}
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute {
		public string componentMenu;
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
	}
}
