// Stand-in for the weapon-trail plug-in's WeaponTrail: keeps the trail's length in time and its fade,
// advanced by the AnimationController that holds it (AddTrail) with that controller's animation delta.
using UnityEngine;

public class WeaponTrail : MonoBehaviour {
	float time;	// seconds of motion the trail spans now
	float desiredTime;	// the length that time moves toward
	float timeTransitionSpeed = 1f;	// seconds of length gained or lost per second
	float alpha;	// 0 hidden .. 1 fully shown
	bool emit;	// whether the trail is drawn
	float fadeTarget, fadeSpeed;

	// Sets the length now and the length it then moves toward at tweenSpeed per second.
	public void SetTime(float trailTime, float timeToTweenTo, float tweenSpeed) {
		time = trailTime;
		desiredTime = timeToTweenTo;
		timeTransitionSpeed = tweenSpeed;
	}

	// Starts drawing: the length moves toward timeToTweenTo and the trail fades in over fadeInTime.
	public void StartTrail(float timeToTweenTo, float fadeInTime) {
		desiredTime = timeToTweenTo;
		emit = true;
		Fade(1f, fadeInTime);
	}

	// Fades the trail out over fadeTime; it stops being drawn once hidden.
	public void FadeOut(float fadeTime) {
		Fade(0f, fadeTime);
	}

	void Fade(float target, float seconds) {
		fadeTarget = target;
		fadeSpeed = seconds > 0f ? 1f / seconds : 0f;
		if (seconds <= 0f) alpha = target;
		if (alpha <= 0f && target <= 0f) emit = false;
	}

	// One step of delta seconds (called by AnimationController.SetDeltaTime).
	public void Advance(float delta) {
		time = Toward(time, desiredTime, timeTransitionSpeed * delta);
		alpha = Toward(alpha, fadeTarget, fadeSpeed * delta);
		if (alpha <= 0f && fadeTarget <= 0f) emit = false;
	}

	static float Toward(float from, float to, float step) {
		if (step < 0f) step = -step;
		if (from < to) return from + step < to ? from + step : to;
		return from - step > to ? from - step : to;
	}
}
