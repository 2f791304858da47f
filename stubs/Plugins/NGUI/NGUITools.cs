// Stand-in for NGUI's NGUITools and NGUIMath: child creation, activation, parent search, the UI camera for a layer,
// UI sounds, destruction, a spring ease and widget bounds.
using System;
using UnityEngine;
using UnityEngine.StandIn;

public static class NGUITools {
	// A new empty object under parent, at its origin, on its layer.
	public static GameObject AddChild(GameObject parent) {
		GameObject go = new GameObject();
		Attach(go, parent, Vector3.zero, Quaternion.identity, Vector3.one);
		return go;
	}

	// A copy of prefab under parent, with the prefab's local position, rotation and scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		if (prefab == null) return AddChild(parent);
		Transform p = prefab.transform;
		Vector3 pos = p.localPosition, scale = p.localScale;
		Quaternion rot = p.localRotation;
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Attach(go, parent, pos, rot, scale);
		return go;
	}

	static void Attach(GameObject go, GameObject parent, Vector3 pos, Quaternion rot, Vector3 scale) {
		Transform t = go.transform;
		if (parent != null) {
			t.parent = parent.transform;
			go.layer = parent.layer;
		}
		t.localPosition = pos;
		t.localRotation = rot;
		t.localScale = scale;
	}

	// Switches the object and everything below it.
	public static void SetActive(GameObject go, bool state) {
		if (go != null) go.SetActiveRecursively(state);
	}

	// The first T on go or above it.
	public static T FindInParents<T>(GameObject go) where T : Component {
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent) {
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	// The running camera that draws that layer (its culling mask holds it); one that sits on that layer comes
	// first, then an orthographic one.
	public static Camera FindCameraForLayer(int layer) {
		Camera best = null;
		int bestScore = -1;
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Camera))) {
			Camera c = (Camera)o;
			if (!c.enabled || !c.gameObject.active || (c.cullingMask & (1 << layer)) == 0) continue;
			int score = (c.gameObject.layer == layer ? 2 : 0) + (c.orthographic ? 1 : 0);
			if (score > bestScore) { best = c; bestScore = score; }
		}
		return best;
	}

	// Plays a one-shot through an AudioSource on the listening object; recorded as "sound: CLIP".
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) {
		if (clip == null) return null;
		AudioListener listener = null;
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(AudioListener))) {
			AudioListener l = (AudioListener)o;
			if (l.enabled && l.gameObject.active) { listener = l; break; }
		}
		if (listener == null) {
			Engine.Report("sound: " + clip.name);
			return null;
		}
		AudioSource source = listener.GetComponent<AudioSource>();
		if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}

	// Takes a GameObject out of its hierarchy at once, then destroys it at the end of the frame.
	public static void Destroy(UnityEngine.Object obj) {
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}
}

public static class NGUIMath {
	// Moves from toward to: the remaining distance shrinks by e^(-strength) each second.
	public static float SpringLerp(float from, float to, float strength, float deltaTime) {
		if (deltaTime <= 0f) return from;
		return from + (to - from) * (1f - (float)Math.Exp(-strength * deltaTime));
	}

	// The rectangle covered by the active, enabled widgets at and below child, in root's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child) {
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>()) {
			if (!w.enabled || !w.gameObject.active) continue;
			Vector2 size = w.relativeSize;
			for (int i = 0; i < 4; i++) {
				Vector3 p = new Vector3(((i & 1) - 0.5f) * size.x, ((i >> 1) - 0.5f) * size.y, 0f);
				for (Transform t = w.transform; t != null && t != root; t = t.parent) {
					Vector3 s = t.localScale;
					p = t.localPosition + t.localRotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
				}
				if (!any) { min = max = p; any = true; continue; }
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
