// Stand-in for NGUI's controls: UIButton, UIButtonMessage, UIEventListener, UICheckbox and UISlider. They answer the
// OnPress(bool) and OnClick() messages that a click sends to the object under the pointer; UICamera sends them on taps.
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
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	// The object's listener, added on first use.
	public static UIEventListener Get(GameObject go) {
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null) l = go.AddComponent<UIEventListener>();
		return l;
	}
}

public class UICheckbox : MonoBehaviour {
	public bool startsChecked;
	// Checkboxes under the same root form a radio group: checking one unchecks the others, and a click cannot
	// uncheck the checked one.
	public Transform radioButtonRoot;

	bool mChecked, mStarted;

	// Takes startsChecked and tells its object, so that what the state shows is set up from the start.
	void Start() {
		mStarted = true;
		Set(startsChecked, true);
	}

	void OnClick() {
		if (enabled && (radioButtonRoot == null || !mChecked || !mStarted)) Set(!mChecked, false);
	}

	// Every change sends OnActivate(bool) to the checkbox's own object.
	void Set(bool state, bool force) {
		if (!mStarted) {
			mChecked = startsChecked = state;
			return;
		}
		if (mChecked == state && !force) return;
		if (state && radioButtonRoot != null) {
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot && (cb.mChecked || !cb.mStarted)) cb.Set(false, false);
		}
		mChecked = state;
		gameObject.SendMessage("OnActivate", state, SendMessageOptions.DontRequireReceiver);
	}
}

public class UISlider : MonoBehaviour {
	// Receives OnSliderChange(float) on every change (its own object when null).
	public GameObject eventReceiver;

	float mValue = 1f;

	// Setting it (from code or the host) clamps and, when it changed, notifies the receiver.
	public float sliderValue {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			GameObject r = eventReceiver != null ? eventReceiver : gameObject;
			r.SendMessage("OnSliderChange", v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// On a UI camera: the mouse button going down over a collider sends it OnPress(true); moving with the button down
// sends it OnDrag(delta in pixels); coming up sends OnPress(false), then OnClick if still over the same object and
// not dragged further than a few pixels.
public class UICamera : MonoBehaviour {
	const float ClickThreshold = 10f;   // pixels

	GameObject mPressed;
	Vector3 mPressPos, mLastPos;

	void Update() {
		Vector3 pos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) {
			mPressed = Hit();
			mPressPos = mLastPos = pos;
			if (mPressed != null) mPressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		} else if (Input.GetMouseButton(0) && mPressed != null && pos != mLastPos) {
			Vector3 delta = pos - mLastPos;
			mLastPos = pos;
			mPressed.SendMessage("OnDrag", new Vector2(delta.x, delta.y), SendMessageOptions.DontRequireReceiver);
		} else if (Input.GetMouseButtonUp(0) && mPressed != null) {
			GameObject go = mPressed;
			mPressed = null;
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (go != null && Hit() == go && Vector3.Distance(pos, mPressPos) <= ClickThreshold)
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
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
