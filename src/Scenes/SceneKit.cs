// What every scene builder uses: objects, UI labels and buttons, blank clips.
using UnityEngine;

public static class SceneKit
{
	public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	public static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	// An NGUI button: a collider to be hit, UIButton, and a UIButtonMessage calling function on target.
	public static GameObject Button(string name, Transform parent, GameObject target, string function)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go;
	}

	// A button without a message, for scripts that take their clicks themselves (OnClick, UIEventListener).
	public static GameObject Clickable(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		return go;
	}

	public static AnimationClip Clip(string name, float length)
	{
		return new AnimationClip(name, length);
	}

	public static AudioClip Sound(string name, float length = 1f)
	{
		return new AudioClip(name, length);
	}

	public static Animation Anim(GameObject go, float length, params string[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in clips)
			animation.AddClip(Clip(clip, length), clip);
		return animation;
	}
}
