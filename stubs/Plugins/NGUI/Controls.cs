// Stand-in for NGUI's controls: UIButton, UIButtonMessage, UIEventListener, UICheckbox and UISlider. They answer the
// OnPress(bool) and OnClick() messages that a click sends to the object under the pointer; UICamera sends them on taps.
using System;
using UnityEngine;

public class UIButton : MonoBehaviour {
	// A disabled button has its collider off, so nothing can click it.
	public bool isEnabled {
		get { Collider c = GetComponent<Collider>(); return c != null && c.enabled; }
		set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; }
	}
}

public class UIButtonMessage : MonoBehaviour {
	public enum Trigger { OnClick, OnPress, OnRelease }

	// Receives the message; its own object when null.
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	// Also sends to every object below the target.
	public bool includeChildren;

	void OnPress(bool isPressed) {
		if (isPressed ? trigger == Trigger.OnPress : trigger == Trigger.OnRelease) Send();
	}

	void OnClick() {
		if (trigger == Trigger.OnClick) Send();
	}

	// The method gets this button's object, or nothing if it takes no argument.
	void Send() {
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		if (!includeChildren) {
			t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			return;
		}
		foreach (Transform child in t.GetComponentsInChildren<Transform>())
			child.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	// The object's listener, added on first use.
	public static UIEventListener Get(GameObject go) {
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null) l = go.AddComponent<UIEventListener>();
		return l;
	}
}

public class UICheckbox : MonoBehaviour {
	// The checkbox whose notification is being sent.
	public static UICheckbox current;

	// Shown (alpha 1) while checked, hidden (alpha 0) otherwise.
	public UISprite checkSprite;
	public bool startsChecked;
	// Checkboxes under the same root form a radio group: checking one unchecks the others, and a click cannot
	// uncheck the checked one unless optionCanBeNone.
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	// Receives functionName(bool) on every change (its own object when null); the own object also gets OnActivate(bool).
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked, mStarted;

	public bool isChecked {
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value, false); }
	}

	// Takes startsChecked and tells the receivers, so that what the state shows is set up from the start.
	void Start() {
		mStarted = true;
		Set(startsChecked, true);
	}

	void OnClick() {
		if (enabled) isChecked = !isChecked;
	}

	void Set(bool state, bool force) {
		if (!mStarted) {
			mChecked = startsChecked = state;
			Show();
			return;
		}
		if (mChecked == state && !force) return;
		if (state && radioButtonRoot != null) {
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot && (cb.mChecked || !cb.mStarted)) cb.Set(false, false);
		}
		mChecked = state;
		Show();
		UICheckbox previous = current;
		current = this;
		GameObject r = eventReceiver != null ? eventReceiver : gameObject;
		if (!string.IsNullOrEmpty(functionName)) r.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
		if (r != gameObject || functionName != "OnActivate") gameObject.SendMessage("OnActivate", state, SendMessageOptions.DontRequireReceiver);
		current = previous;
	}

	void Show() {
		if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f;
	}
}

public class UISlider : MonoBehaviour {
	// The slider whose notification is being sent.
	public static UISlider current;

	// Receives functionName(float) on every change (its own object when null).
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	// More than 1: the value snaps to that many evenly spaced steps.
	public int numberOfSteps;

	float mValue = 1f;

	// Setting it (from code or the host) clamps, snaps and, when it changed, notifies the receiver.
	public float sliderValue {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = (float)Math.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == mValue) return;
			mValue = v;
			UISlider previous = current;
			current = this;
			GameObject r = eventReceiver != null ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName)) r.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
			current = previous;
		}
	}
}

// On a UI camera: the mouse button going down over a collider sends it OnPress(true); coming up sends OnPress(false),
// then OnClick if still over the same object.
public class UICamera : MonoBehaviour {
	GameObject mPressed;

	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			mPressed = Hit();
			if (mPressed != null) mPressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		} else if (Input.GetMouseButtonUp(0) && mPressed != null) {
			GameObject go = mPressed;
			mPressed = null;
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (go != null && Hit() == go) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	// The nearest enabled collider under the mouse on the camera's layers.
	GameObject Hit() {
		Camera cam = GetComponent<Camera>();
		RaycastHit hit;
		if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane, cam.cullingMask)) return null;
		return hit.collider.gameObject;
	}
}
