// Stand-in for NGUI's IgnoreTimeScale, UITweener and its tweens (TweenPosition, TweenScale, TweenColor),
// and the AnimationOrTween enums.
using System;
using UnityEngine;

namespace AnimationOrTween {
	public enum DisableCondition { DoNotDisable = 0 }
}

// A behaviour that measures real time between its own updates, so it can move while Time.timeScale is 0.
public class IgnoreTimeScale : MonoBehaviour {
	float mLast, mDelta;
	bool mRunning;

	// Real seconds between the last two updates.
	public float realTimeDelta { get { return mDelta; } }

	// Time spent disabled does not count.
	protected void OnEnable() {
		mRunning = false;
		mDelta = 0f;
	}

	protected float UpdateRealTimeDelta() {
		float now = Time.realtimeSinceStartup;
		mDelta = mRunning ? Math.Max(0f, now - mLast) : 0f;
		mLast = now;
		mRunning = true;
		return mDelta;
	}

	public void ForceUpdateRealTimeDelta() { UpdateRealTimeDelta(); }
}

// Runs a factor from 0 to 1 (forward) or back over `duration` real seconds, after waiting `delay` from its (re)start.
public abstract class UITweener : IgnoreTimeScale {
	public enum Method { Linear, EaseIn, EaseOut }

	public Method method = Method.Linear;
	public bool steeperCurves;
	public float delay;
	public float duration = 1f;
	// When the tween ends, eventReceiver gets callWhenFinished(this tween).
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor, mDir = 1f, mStartTime;
	bool mStarted;

	public float tweenFactor {
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	// Protected, so that the engine finds it on every tween class.
	protected void Update() {
		float delta = UpdateRealTimeDelta();
		float now = Time.realtimeSinceStartup;
		if (!mStarted) {
			mStarted = true;
			mStartTime = now + delay;
		}
		if (now < mStartTime) return;
		mFactor += (duration > 0f ? delta / duration : 1f) * mDir;
		bool done = mDir > 0f ? mFactor >= 1f : mFactor <= 0f;
		if (done) mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor, done);
		if (!done) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	// Applies the tween at that factor, shaped by the method.
	void Sample(float factor, bool isFinished) {
		float v = Mathf.Clamp01(factor);
		switch (method) {
		case Method.EaseIn: v = steeperCurves ? v * v * v : v * v; break;
		case Method.EaseOut: v = 1f - v; v = 1f - (steeperCurves ? v * v * v : v * v); break;
		}
		OnUpdate(v, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// (Re)starts in that direction from the current factor, waiting `delay` first.
	public void Play(bool forward) {
		mDir = forward ? 1f : -1f;
		mStarted = false;
		enabled = true;
	}

	// Starts now, skipping what is left of the delay (a tween that has ended stays ended).
	public void ForceStart() {
		mStarted = true;
		mStartTime = Time.realtimeSinceStartup;
	}

	// Gets or adds the tween on go and starts it forward from 0 over `duration`.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		UITweener u = t;
		u.duration = duration;
		u.mFactor = 0f;
		u.mDir = 1f;
		u.mStarted = false;
		u.enabled = true;
		return t;
	}

	// A zero duration ends the tween on the spot.
	protected void EndIfInstant() {
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from + (to - from) * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = t.transform.localPosition;
		t.to = pos;
		t.EndIfInstant();
		return t;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from + (to - from) * f; }
}

// Tweens the colour of the first widget on the object or below it.
public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	UIWidget mWidget;
	Color mColor = Color.white;

	UIWidget Widget() {
		if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
		return mWidget;
	}

	Color color {
		get { UIWidget w = Widget(); return w != null ? w.color : mColor; }
		set { UIWidget w = Widget(); if (w != null) w.color = value; else mColor = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) {
		color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}

	public static TweenColor Begin(GameObject go, float duration, Color c) {
		TweenColor t = Begin<TweenColor>(go, duration);
		t.from = t.color;
		t.to = c;
		t.EndIfInstant();
		return t;
	}
}
