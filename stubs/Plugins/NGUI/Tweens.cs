// Stand-in for NGUI's IgnoreTimeScale, UITweener and its tweens (TweenPosition, TweenScale, TweenColor, TweenAlpha),
// and the AnimationOrTween enums.
using System;
using UnityEngine;

namespace AnimationOrTween {
	public enum Trigger { OnClick, OnHover, OnPress, OnActivate }
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay, IgnoreDisabledState }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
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

// Runs a factor from 0 to 1 (forward) or back over `duration` seconds, after waiting `delay` from its (re)start.
public abstract class UITweener : IgnoreTimeScale {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool steeperCurves;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	// When a Once tween ends, eventReceiver gets callWhenFinished(this tween).
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor, mDir = 1f, mStartTime;
	bool mStarted;

	public float tweenFactor {
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	public AnimationOrTween.Direction direction {
		get { return mDir < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
	}

	float Now() { return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time; }

	// Protected, so that the engine finds it on every tween class.
	protected void Update() {
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		float now = Now();
		if (!mStarted) {
			mStarted = true;
			mStartTime = now + delay;
		}
		if (now < mStartTime) return;
		mFactor += (duration > 0f ? delta / duration : 1f) * mDir;
		bool done = false;
		if (style == Style.Loop) {
			if (mFactor > 1f || mFactor < 0f) mFactor -= (float)Math.Floor(mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = Math.Max(0f, 2f - mFactor); mDir = -1f; }
			else if (mFactor < 0f) { mFactor = Math.Min(1f, -mFactor); mDir = 1f; }
		} else if (mDir > 0f ? mFactor >= 1f : mFactor <= 0f) {
			mFactor = Mathf.Clamp01(mFactor);
			done = true;
		}
		Sample(mFactor, done);
		if (!done) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	// Applies the tween at that factor, shaped by the method.
	public void Sample(float factor, bool isFinished) {
		float v = Mathf.Clamp01(factor);
		switch (method) {
		case Method.EaseIn: v = steeperCurves ? v * v * v : v * v; break;
		case Method.EaseOut: v = 1f - v; v = 1f - (steeperCurves ? v * v * v : v * v); break;
		case Method.EaseInOut: v = steeperCurves ? v * v * v * (v * (v * 6f - 15f) + 10f) : v * v * (3f - 2f * v); break;
		case Method.BounceIn: v = 1f - Bounce(1f - v); break;
		case Method.BounceOut: v = Bounce(v); break;
		}
		OnUpdate(v, isFinished);
	}

	// A dropped ball: falls to 1 at 4/11 of the way, then three ever smaller bounces (parabolas of the same width).
	static float Bounce(float v) {
		const float k = 121f / 16f;
		if (v < 4f / 11f) return k * v * v;
		if (v < 8f / 11f) { v -= 6f / 11f; return k * v * v + 0.75f; }
		if (v < 10f / 11f) { v -= 9f / 11f; return k * v * v + 0.9375f; }
		v -= 10.5f / 11f;
		return k * v * v + 0.984375f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// (Re)starts in that direction from the current factor, waiting `delay` first.
	public void Play(bool forward) {
		mDir = forward ? 1f : -1f;
		mStarted = false;
		enabled = true;
	}

	// Plays back the way it came (forward when at the start).
	public void Toggle() { Play(mFactor > 0f ? mDir < 0f : true); }

	// Back to the start of its direction, shown at once; waits `delay` again.
	public void Reset() {
		mStarted = false;
		mFactor = mDir < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	// Starts now, skipping what is left of the delay (a tween that has ended stays ended).
	public void ForceStart() {
		mStarted = true;
		mStartTime = Now();
	}

	// Gets or adds the tween on go and starts it forward from 0 over `duration`.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		UITweener u = t;
		u.duration = duration;
		u.style = Style.Once;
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

	public Vector3 position {
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) { position = from + (to - from) * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = t.position;
		t.to = pos;
		t.EndIfInstant();
		return t;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;

	public Vector3 scale {
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) { scale = from + (to - from) * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 s) {
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = t.scale;
		t.to = s;
		t.EndIfInstant();
		return t;
	}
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

	public Color color {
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

// Tweens the alpha of the first widget on the object or below it.
public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;
	UIWidget mWidget;
	float mAlpha = 1f;

	UIWidget Widget() {
		if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
		return mWidget;
	}

	public float alpha {
		get { UIWidget w = Widget(); return w != null ? w.alpha : mAlpha; }
		set { UIWidget w = Widget(); if (w != null) w.alpha = value; else mAlpha = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) { alpha = from + (to - from) * f; }

	public static TweenAlpha Begin(GameObject go, float duration, float a) {
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		t.from = t.alpha;
		t.to = a;
		t.EndIfInstant();
		return t;
	}
}
