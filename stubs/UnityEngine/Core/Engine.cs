// Stand-in for the Unity engine's player loop: scenes and prefabs built in code, object life cycle (Awake,
// OnEnable, Start, updates, OnDisable, OnDestroy), messages found by reflection, coroutines, deferred destroys
// and level loads, input fed by the host, and the report lines the host shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn {
	public static partial class Engine {
		public const float FrameStep = 1f / 30f;

		internal static int building, defer;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Component> live = new List<Component>();      // scene components that have messages
		static readonly List<Component> pendingStart = new List<Component>();
		static readonly List<Component> pendingAwake = new List<Component>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static List<string> reports = new List<string>();

		// ---- scenes, prefabs and reports, for the host ----
		public static void RegisterScene(string name, Action build) {
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}
		public static void RegisterPrefab(string name, Action<GameObject> build) { prefabBuilders[name] = build; }
		public static GameObject Prefab(string name) {
			GameObject g;
			if (name == null) return null;
			if (prefabs.TryGetValue(name, out g)) return g;
			Action<GameObject> build;
			if (!prefabBuilders.TryGetValue(name, out build)) return null;
			building++;
			try {
				g = new GameObject(name);
				prefabs[name] = g;
				build(g);
			} catch (Exception e) { LogException(e); }
			finally { building--; }
			return g;
		}
		public static bool IsAsset(Object o) {
			if ((object)o == null) return false;
			if (o is Component) return ((Component)o).go_ != null && ((Component)o).go_.asset_;
			return o.asset_;
		}
		public static void Report(string line) { reports.Add(line); }
		public static List<string> TakeReports() { List<string> r = reports; reports = new List<string>(); return r; }
		public static List<string> PrefsLines() { return PlayerPrefs.Lines(); }

		public static void Reset() {
			foreach (GameObject g in scene.ToArray()) {
				foreach (Component c in g.comps_) c.dead_ = true;
				g.dead_ = true;
			}
			scene.Clear(); live.Clear(); pendingStart.Clear(); pendingAwake.Clear();
			destroys.Clear(); routines.Clear(); loads.Clear(); reports.Clear();
			defer = 0;
			Application.level = null;
			Time.Reset();
			Input.Reset();
			QualitySettings.Reset();
			PlayerPrefs.Unload();
		}

		public static void Load(string name) {
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered."); return; }
			foreach (GameObject g in scene.ToArray())
				if (!g.dead_ && (object)g.transform.parent_ == null && !g.ddol_) DestroyNow(g, true);
			Application.level = name;
			Time.levelStart = Time.time;
			defer++;
			try { build(); } catch (Exception e) { LogException(e); }
			finally { defer--; Flush(); }
			foreach (KeyValuePair<string, AsyncOperation> l in loads) if (l.Key == name && l.Value != null) l.Value.done = true;
		}
		internal static AsyncOperation QueueLoad(string name, bool async) {
			if (name == null || !scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered."); return new AsyncOperation(); }
			AsyncOperation op = async ? new AsyncOperation() : null;
			loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		public static void Run(float seconds) {
			int n = (int)Math.Ceiling(seconds / FrameStep - 1e-3);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame() {
			Time.Advance();
			Input.Advance();
			Flush();
			RunStarts();
			Time.fixedAccum += Time.deltaTime;
			while (Time.fixedAccum >= Time.fixedDeltaTime - 1e-5f) {
				Time.fixedAccum -= Time.fixedDeltaTime;
				Time.inFixed = true;
				try {
					Each(m => m.fixedUpdate);
					Physics.Simulate(Time.fixedDeltaTime);
				} catch (Exception e) { LogException(e); }
				finally { Time.inFixed = false; }
				RunStarts();
			}
			Each(m => m.update);
			RunRoutines();
			RunStarts();
			Each(m => m.lateUpdate);
			GUI.BeginFrame();
			// OnGUI runs once per frame here, while Unity calls it several times per frame, once
			// for each GUI event such as layout, repaint and input.
			Each(m => m.onGUI);
			RunDestroys();
			// Every queued load, asynchronous ones included, runs at the end of the frame that
			// asked for it, and its AsyncOperation is done at once; Unity spreads an asynchronous
			// load over later frames.
			if (loads.Count > 0) {
				RunStarts();
				RunDestroys();
				KeyValuePair<string, AsyncOperation>[] todo = loads.ToArray();
				foreach (KeyValuePair<string, AsyncOperation> l in todo) Load(l.Key);
				loads.RemoveRange(0, todo.Length);
			}
			live.RemoveAll(c => c.dead_);
		}

		// ---- input fed by the host ----
		public static void SetMouse(float x, float y, bool down) { Input.mouseNext = new Vector3(x, y, 0f); Input.buttonNext = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) Input.keysNext.Add(key); else Input.keysNext.Remove(key); }

		// ---- life cycle ----
		internal static void Attach(GameObject g, Component c) {
			c.go_ = g;
			g.comps_.Add(c);
			c.msgs_ = Msgs.Of(c.GetType());
			if (g.asset_) return;
			if (c.msgs_.any) live.Add(c);
			if (c.msgs_.needsStart) pendingStart.Add(c); else c.started_ = true;
			Refresh(c);
		}
		static bool Running(Component c) {
			GameObject g = c.go_;
			return !c.dead_ && g != null && !g.dead_ && !g.asset_ && g.active_ && (!(c is Behaviour) || ((Behaviour)c).enabled_);
		}
		// Brings the component's Awake/OnEnable/OnDisable up to date with its object's and its own state.
		internal static void Refresh(Component c) {
			if (c.dead_ || c.go_ == null || c.go_.asset_) return;
			if (!c.awoken_) {
				if (defer > 0) { if (!c.queued_) { c.queued_ = true; pendingAwake.Add(c); } return; }
				if (!c.go_.active_) return;
				c.awoken_ = true;
				if (c.msgs_.awake != null) Call(c, c.msgs_.awake, null);
				if (c.dead_) return;
			}
			bool want = Running(c);
			if (want == c.on_) return;
			c.on_ = want;
			MethodInfo m = want ? c.msgs_.onEnable : c.msgs_.onDisable;
			if (m != null) Call(c, m, null);
		}
		// Runs the Awake/OnEnable held back while a scene or a copy was being put together.
		internal static void Flush() {
			if (defer > 0) return;
			while (pendingAwake.Count > 0) {
				Component[] batch = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (Component c in batch) { c.queued_ = false; Refresh(c); }
			}
		}
		static void RunStarts() {
			for (int guard = 0; guard < 100 && pendingStart.Count > 0; guard++) {
				List<Component> ready = pendingStart.FindAll(c => c.dead_ || Running(c));
				if (ready.Count == 0) return;
				pendingStart.RemoveAll(c => c.dead_ || Running(c));
				foreach (Component c in ready) {
					if (c.dead_ || c.started_) continue;
					c.started_ = true;
					if (c.msgs_.start != null) Call(c, c.msgs_.start, null);
				}
			}
		}
		static void Each(Func<Msgs, MethodInfo> pick) {
			foreach (Component c in live.ToArray()) {
				MethodInfo m = pick(c.msgs_);
				if (m != null && c.started_ && Running(c)) Call(c, m, null);
			}
		}
		static void RunDestroys() {
			for (int guard = 0; guard < 100; guard++) {
				List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time + 1e-4f);
				if (due.Count == 0) return;
				destroys.RemoveAll(d => d.Value <= Time.time + 1e-4f);
				foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key, true);
			}
		}
		internal static void DestroyNow(Object o, bool messages) {
			if (o.dead_) return;
			GameObject g = o as GameObject;
			if ((object)g != null) {
				foreach (Transform k in g.transform.kids_.ToArray()) DestroyNow(k.gameObject, messages);
				foreach (Component c in g.comps_.ToArray()) Kill(c);
				g.dead_ = true;
				g.transform.Attach(null);
				scene.Remove(g);
				return;
			}
			Component comp = o as Component;
			if ((object)comp == null) { o.dead_ = true; return; }
			if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
			Kill(comp);
			comp.go_.comps_.Remove(comp);
		}
		static void Kill(Component c) {
			if (c.dead_) return;
			if (c.on_) { c.on_ = false; if (c.msgs_.onDisable != null) Call(c, c.msgs_.onDisable, null); }
			if (c.awoken_ && c.msgs_.onDestroy != null) Call(c, c.msgs_.onDestroy, null);
			c.dead_ = true;
			if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c);
		}

		// ---- messages ----
		internal sealed class Msgs {
			static readonly Dictionary<Type, Msgs> cache = new Dictionary<Type, Msgs>();
			public MethodInfo awake, onEnable, start, fixedUpdate, update, lateUpdate, onGUI, onDisable, onDestroy;
			public bool any, needsStart;
			public static Msgs Of(Type t) {
				Msgs m;
				if (cache.TryGetValue(t, out m)) return m;
				m = new Msgs();
				m.awake = FindMethod(t, "Awake", false, true); m.onEnable = FindMethod(t, "OnEnable", false, true);
				m.start = FindMethod(t, "Start", false, true); m.fixedUpdate = FindMethod(t, "FixedUpdate", false, true);
				m.update = FindMethod(t, "Update", false, true); m.lateUpdate = FindMethod(t, "LateUpdate", false, true);
				m.onGUI = FindMethod(t, "OnGUI", false, true); m.onDisable = FindMethod(t, "OnDisable", false, true);
				m.onDestroy = FindMethod(t, "OnDestroy", false, true);
				m.needsStart = m.start != null || m.fixedUpdate != null || m.update != null || m.lateUpdate != null || m.onGUI != null;
				m.any = m.needsStart;
				cache[t] = m;
				return m;
			}
		}
		static bool IsCore(Type t) {
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
		}
		static readonly Dictionary<(Type, string, bool, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool, bool), MethodInfo>();
		// A script method of that name with no or one parameter (any visibility, declared in the class or a base
		// class; the most derived wins). With a value the one-parameter form is preferred, else the bare one.
		internal static MethodInfo FindMethod(Type type, string name, bool withValue) { return FindMethod(type, name, withValue, false); }
		static MethodInfo FindMethod(Type type, string name, bool withValue, bool bareOnly) {
			var key = (type, name, withValue, bareOnly);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			MethodInfo other = null;
			for (Type t = type; t != null && !IsCore(t) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition || m.IsAbstract) continue;
					int n = m.GetParameters().Length;
					if (n == (withValue ? 1 : 0)) { found = m; break; }
					if (n <= 1 && !bareOnly && other == null) other = m;
				}
			found = found ?? other;
			methodCache[key] = found;
			return found;
		}
		internal static object Convert(object v, Type to) {
			if (v == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
			if (to.IsInstanceOfType(v)) return v;
			if (to.IsEnum) return Enum.ToObject(to, v);
			return System.Convert.ChangeType(v, to, System.Globalization.CultureInfo.InvariantCulture);
		}
		internal static object Call(Component c, MethodInfo m, object[] args) {
			try {
				object r = m.Invoke(c, args);
				IEnumerator e = r as IEnumerator;
				if (e != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(e);
				return r;
			} catch (TargetInvocationException x) { LogException(x.InnerException ?? x); }
			catch (Exception x) { LogException(x); }
			return null;
		}
		// Calls the method of that name on each live component of the object.
		internal static void Send(GameObject g, string name, object value, bool hasValue, SendMessageOptions opt) {
			bool got = false;
			foreach (Component c in g.comps_.ToArray()) {
				if (c.dead_) continue;
				MethodInfo m = FindMethod(c.GetType(), name, hasValue && value != null);
				if (m == null) continue;
				got = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1) {
					try { args = new object[] { Convert(value, ps[0].ParameterType) }; }
					catch (Exception) { Debug.LogError("SendMessage " + name + ": the argument " + value + " does not fit " + ps[0].ParameterType.Name); continue; }
				}
				Call(c, m, args);
			}
			if (!got && opt == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		internal static void LogException(Exception e) {
			Console.Error.WriteLine(e.ToString());
			Report("log: " + e.GetType().Name + ": " + e.Message);
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e) {
			if (e == null) return null;
			if (!owner || IsAsset(owner) || !owner.go_.active_) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(e);
			routines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopRoutines(MonoBehaviour owner) {
			foreach (Coroutine r in routines) if (!r.done && (object)r.owner == (object)owner) r.done = true;
		}
		static void Step(Coroutine co) {
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception x) { LogException(x); co.done = true; return; }
				if (co.done) return;
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; Waiters(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.wait = y;
				co.frame = Time.frameCount;
				if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
		// A coroutine that yielded this one goes on at once, in the same frame, as in Unity.
		static void Waiters(Coroutine co) {
			foreach (Coroutine r in routines.ToArray()) if (!r.done && r.wait == co && r.frame < Time.frameCount && r.owner) Step(r);
		}
		static bool Ready(Coroutine co) {
			if (co.frame >= Time.frameCount) return false;
			object w = co.wait;
			if (w is WaitForSeconds) return Time.time + 1e-4f >= co.until;
			if (w is AsyncOperation) return ((AsyncOperation)w).done;
			if (w is Coroutine) return ((Coroutine)w).done;
			// Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes
			// in the next frame's coroutine pass after Update; Unity resumes those at the end of
			// the same frame or after the next fixed step.
			return true;
		}
		static void RunRoutines() {
			foreach (Coroutine co in routines.ToArray()) {
				if (co.done) continue;
				if (!co.owner) { co.done = true; continue; }
				if (Ready(co)) Step(co);
			}
			routines.RemoveAll(r => r.done);
		}

		// ---- typed arrays and component types by name ----
		internal static T[] Typed<T>(Type type, List<T> items) {
			Type el = typeof(T).IsAssignableFrom(type) && !type.IsInterface ? type : typeof(T);
			Array a = Array.CreateInstance(el, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return (T[])a;
		}
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name) {
			Type found;
			if (typeCache.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException x) { types = x.Types; }
				foreach (Type t in types)
					if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
				if (found != null) break;
			}
			if (found != null) typeCache[name] = found;
			return found;
		}
	}
}
