// Stand-in for the weapon-trail plug-in's AnimationController (as this game extends it): drives the
// Animation on its object by hand, only by the delta given to SetDeltaTime, and steps the trails added to it.
using System.Collections.Generic;
using UnityEngine;

public class AnimationController : MonoBehaviour {
	List<WeaponTrail> trails = new List<WeaponTrail>();
	Animation anim;
	AnimationState current, next, fading;	// playing, queued after it, fading out under it
	float fadeLength, fadeElapsed;
	float written, fadeWritten;	// the times this controller last gave current and fading

	void Awake() {
		if (current == null) Take();
	}

	// Takes the Animation over: stopped and disabled, so it never moves the states on its own.
	void Take() {
		anim = GetComponent<Animation>();
		if (anim == null) return;
		anim.Stop();
		anim.enabled = false;
	}

	public void AddTrail(WeaponTrail trail) {
		if (trail != null && !trails.Contains(trail)) trails.Add(trail);
	}

	public void Cleartrail() { trails.Clear(); }

	// Plays state at once, from the time it was given (0 unless the caller preset it).
	public void PlayAnimation(AnimationState state) { Begin(state, 0f); }

	// Plays state while the one playing fades out over fadeTime.
	public void CrossfadeAnimation(AnimationState state, float fadeTime) { Begin(state, fadeTime); }

	// Queues state to follow the playing one when it ends (a Play or Crossfade drops the queue).
	public void SetNextAnimation(AnimationState state) { next = state; }

	public bool IsAnimEnded() {
		return current == null || !Loops(current) && current.time >= current.length;
	}

	public float GetAnimLength() { return current != null ? current.length : 0f; }

	public float GetAnimNormalizedTime() {
		if (current == null) return 0f;
		return current.length > 0f ? current.time / current.length : 1f;
	}

	// Advances the animation and the trails by delta seconds (times each state's speed).
	public void SetDeltaTime(float delta) {
		foreach (WeaponTrail t in trails) if (t != null) t.Advance(delta);
		if (current == null) return;
		if (fading != null) {
			fadeElapsed += delta;
			if (fadeElapsed >= fadeLength) {
				Stop(fading);
				fading = null;
			} else fading.time = fadeWritten = Step(fading, delta);
		}
		float time = current.time + delta * current.speed;
		if (next != null && !Loops(current) && time >= current.length) {
			// The ended clip is sampled at its end (so its last events pass), then the queued one plays on.
			float over = time - current.length;
			current.time = written = current.length;
			Apply();
			AnimationState n = next;
			Begin(n, 0f);
			time = n.time + over * n.speed;
		}
		current.time = written = Clamp(current, time);
		Apply();
	}

	void Begin(AnimationState state, float fadeTime) {
		if (state == null) {
			Debug.LogWarning("AnimationController: no such animation state on " + name);
			return;
		}
		if (anim == null) {
			float preset = state.time;
			Take();
			state.time = preset;
		}
		// A state this controller left where it was starts again; a time the caller set is kept.
		if (state == current && state.time == written || state == fading && state.time == fadeWritten) state.time = 0f;
		next = null;
		if (fading != state) Stop(fading);
		fading = null;
		if (current != state) {
			if (fadeTime > 0f && current != null) {
				fading = current;
				fadeWritten = fading.time;
			} else Stop(current);
		}
		current = state;
		written = state.time;
		fadeLength = fadeTime;
		fadeElapsed = 0f;
		Apply();
	}

	// Hands the states' times and weights to the Animation and samples it, which fires the clip
	// events that the times passed.
	void Apply() {
		if (anim == null) return;
		float w = fading != null && fadeLength > 0f ? Mathf.Clamp01(fadeElapsed / fadeLength) : 1f;
		if (fading != null) {
			fading.enabled = true;
			fading.weight = 1f - w;
		}
		current.enabled = true;
		current.weight = w;
		anim.Sample();
	}

	// A state this controller no longer plays: off, and back at its start.
	static void Stop(AnimationState state) {
		if (state == null) return;
		state.enabled = false;
		state.weight = 0f;
		state.time = 0f;
	}

	float Step(AnimationState state, float delta) { return Clamp(state, state.time + delta * state.speed); }

	bool Loops(AnimationState state) {
		WrapMode w = state.wrapMode;
		if (w == WrapMode.Default && anim != null) w = anim.wrapMode;
		return w == WrapMode.Loop || w == WrapMode.PingPong;
	}

	// A looping state's time runs on (as in Unity); any other stops at the clip's end.
	float Clamp(AnimationState state, float time) {
		if (time < 0f) return 0f;
		return !Loops(state) && time > state.length ? state.length : time;
	}
}
