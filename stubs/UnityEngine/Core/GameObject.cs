// Stand-in for the Unity engine's GameObject, Component and Behaviour (Unity 3.x activation: `active` is per
// object; components, tags, layers, SendMessage/BroadcastMessage, shortcut properties).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> comps_ = new List<Component>();
		internal bool active_ = true, ddol_;
		internal string tag_ = "Untagged";
		Transform tr;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) {
			name_ = name;
			if (!asset_) Engine.scene.Add(this);
			tr = new Transform();
			Engine.Attach(this, tr);
		}
		public GameObject(string name, params Type[] components) : this(name) {
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get { return tag_; } set { tag_ = value ?? "Untagged"; } }
		public bool CompareTag(string t) { return tag_ == t; }
		public bool isStatic { get; set; }

		// Unity 3.x: the object's own flag; its components run only while it is true.
		public bool active {
			get { return active_; }
			set {
				if (active_ == value || dead_) return;
				active_ = value;
				foreach (Component c in comps_.ToArray()) {
					Engine.Refresh(c);
					if (!value && c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
				}
			}
		}
		public bool activeSelf { get { return active_; } }
		public bool activeInHierarchy {
			get { for (Transform t = tr; (object)t != null; t = t.parent_) if (!t.gameObject.active_) return false; return true; }
		}
		public void SetActive(bool value) { active = value; }
		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform c in tr.kids_.ToArray()) c.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) {
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type type) {
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) {
				Debug.LogError("AddComponent: " + type + " is not a component type");
				return null;
			}
			if (type == typeof(Transform)) return tr;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new Type[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in comps_) if (!c.dead_ && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) {
			foreach (Component c in comps_)
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (!c.dead_ && t.Name == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type) { return Engine.Typed<Component>(type, comps_.FindAll(c => !c.dead_ && type.IsInstanceOfType(c))); }
		public T[] GetComponents<T>() { return (T[])(object)GetComponents(typeof(T)); }

		internal void Collect(Type type, bool inactive, bool all, List<Component> into) {
			if (!active_ && !inactive) return;
			foreach (Component c in comps_) if (!c.dead_ && type.IsInstanceOfType(c)) { into.Add(c); if (!all) return; }
			foreach (Transform k in tr.kids_) {
				if (!all && into.Count > 0) return;
				k.gameObject.Collect(type, inactive, all, into);
			}
		}
		public Component GetComponentInChildren(Type type) {
			List<Component> l = new List<Component>();
			Collect(type, false, false, l);
			return l.Count > 0 ? l[0] : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> l = new List<Component>();
			Collect(type, includeInactive, true, l);
			return Engine.Typed<Component>(type, l);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return (T[])(object)GetComponentsInChildren(typeof(T), includeInactive); }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, 0); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, 0); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, 0); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options, 0); }
		public void BroadcastMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, 1); }
		public void BroadcastMessage(string methodName, object parameter) { Engine.Send(this, methodName, parameter, true, SendMessageOptions.RequireReceiver, 1); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, 1); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Engine.Send(this, methodName, parameter, true, options, 1); }
		public void SendMessageUpwards(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, 2); }
		public void SendMessageUpwards(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, 2); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, 2); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options, 2); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		static bool Usable(GameObject g) { return !g.dead_ && g.active_; }
		public static GameObject Find(string name) {
			if (name == null) return null;
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject g in Engine.scene) {
				if (!Usable(g) || g.name_ != parts[parts.Length - 1]) continue;
				Transform t = g.tr;
				int i = parts.Length - 2;
				for (; i >= 0; i--) { t = t.parent_; if ((object)t == null || t.gameObject.name_ != parts[i]) break; }
				if (i < 0 && (!name.StartsWith("/") || (object)t.parent_ == null)) return g;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject g in Engine.scene) if (Usable(g) && g.tag_ == tag) return g;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.scene.FindAll(g => Usable(g) && g.tag_ == tag).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go_;
		internal bool awoken_, on_, started_, queued_;
		internal Engine.Msgs msgs_;

		public GameObject gameObject { get { return go_; } }
		public Transform transform { get { return go_ == null ? null : go_.transform; } }
		public override string name { get { return go_ == null ? name_ : go_.name; } set { if (go_ != null) go_.name = value; } }
		public string tag { get { return go_.tag; } set { go_.tag = value; } }
		public bool CompareTag(string t) { return go_.CompareTag(t); }

		public Component GetComponent(Type type) { return go_.GetComponent(type); }
		public T GetComponent<T>() { return go_.GetComponent<T>(); }
		public Component GetComponent(string type) { return go_.GetComponent(type); }
		public Component[] GetComponents(Type type) { return go_.GetComponents(type); }
		public T[] GetComponents<T>() { return go_.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return go_.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return go_.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return go_.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go_.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go_.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go_.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go_.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go_.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go_.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go_.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { go_.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go_.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go_.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName) { go_.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { go_.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go_.SendMessageUpwards(methodName, value, options); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Behaviour : Component {
		internal bool enabled_ = true;
		public bool enabled {
			get { return enabled_; }
			set { if (enabled_ == value) return; enabled_ = value; Engine.Refresh(this); }
		}
	}
}
