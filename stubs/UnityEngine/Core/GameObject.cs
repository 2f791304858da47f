// Stand-in for the Unity engine's GameObject, Component and Behaviour (Unity 3.x activation: `active` is per
// object; components, tags, layers, SendMessage, shortcut properties).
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

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is stored here; Unity logs an error and leaves the layer unchanged for a value
		/// outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public string tag { get { return tag_; } set { tag_ = value ?? "Untagged"; } }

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
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in comps_) if (!c.dead_ && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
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
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> l = new List<Component>();
			Collect(type, includeInactive, true, l);
			return Engine.Typed<Component>(type, l);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return (T[])(object)GetComponentsInChildren(typeof(T), includeInactive); }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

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
		/// <summary>
		/// A tag that was never defined gives null in this stub, unlike Unity, which throws a
		/// UnityException; any string also compares equal here, because the tag setter accepts any
		/// name.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject g in Engine.scene) if (Usable(g) && g.tag_ == tag) return g;
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go_;
		internal bool awoken_, on_, started_, queued_;
		internal Engine.Msgs msgs_;

		public GameObject gameObject { get { return go_; } }
		public Transform transform { get { return go_ == null ? null : go_.transform; } }
		public override string name { get { return go_ == null ? name_ : go_.name; } set { if (go_ != null) go_.name = value; } }

		public Component GetComponent(Type type) { return go_.GetComponent(type); }
		public T GetComponent<T>() { return go_.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go_.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go_.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go_.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component {
		internal bool enabled_ = true;
		public bool enabled {
			get { return enabled_; }
			set { if (enabled_ == value) return; enabled_ = value; Engine.Refresh(this); }
		}
	}
}
