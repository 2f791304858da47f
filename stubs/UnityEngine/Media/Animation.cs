// Stand-in for the Unity engine's legacy animation: Animation, AnimationState, AnimationClip, AnimationEvent and their enums.
// Art is blank, so a clip is a name, a length and its events; playing a state only moves its time and fires the events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationEvent {
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions;
		public AnimationState animationState { get; internal set; }
	}

	public class AnimationClip : Object {
		internal readonly List<AnimationEvent> list = new List<AnimationEvent>();
		public float length { get; set; }
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }

		public AnimationClip() {}
		// For the scenes: a blank clip of that name and length.
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		// Events are kept sorted by time; an event with the same time goes after those already there.
		public void AddEvent(AnimationEvent evt) {
			int i = list.Count;
			while (i > 0 && list[i - 1].time > evt.time) i--;
			list.Insert(i, evt);
		}
		public AnimationEvent[] events {
			get { return list.ToArray(); }
			set { list.Clear(); if (value != null) foreach (AnimationEvent e in value) AddEvent(e); }
		}
	}

	public class AnimationState {
		float t;
		bool on;
		internal float evPos;			// events up to here have fired
		internal bool evIncl = true;	// an event exactly at evPos has not fired yet

		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		// Setting the time of a stopped state, or moving it back, makes the events from there on fire again.
		public float time {
			get { return t; }
			set { t = value; if (!on || value < evPos) { evPos = value; evIncl = true; } }
		}
		public float normalizedTime {
			get { return length > 0f ? t / length : 0f; }
			set { time = value * length; }
		}
		public bool enabled {
			get { return on; }
			set { if (value && !on) { evPos = t; evIncl = true; } on = value; }
		}

		internal AnimationState Fresh() {
			AnimationState s = (AnimationState)MemberwiseClone();
			s.on = false; s.t = 0f; s.evPos = 0f; s.evIncl = true; s.weight = 0f;
			return s;
		}
	}

	// Each frame (Update) the enabled states move by Time.deltaTime * speed; their clip events fire as
	// SendMessage on this object. Events also fire for time that something else moved (AnimationState.time
	// set while playing) at the next Update or Sample.
	public class Animation : Behaviour, IEnumerable {
		class Data {
			public List<AnimationState> states = new List<AnimationState>();
			public List<AnimationState> queue = new List<AnimationState>();
		}
		// A copy made by Instantiate shares the original's Data object; it gets its own states on first use.
		static readonly ConditionalWeakTable<Animation, Data> mine = new ConditionalWeakTable<Animation, Data>();
		Data data;
		AnimationClip defClip;

		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		Data D {
			get {
				Data d;
				if (!mine.TryGetValue(this, out d)) {
					d = new Data();
					if (data != null) foreach (AnimationState s in data.states) d.states.Add(s.Fresh());
					data = d;
					mine.Add(this, d);
				}
				return d;
			}
		}

		public AnimationClip clip {
			get { return defClip; }
			set { defClip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
		}

		public AnimationState this[string name] {
			get { foreach (AnimationState s in D.states) if (s.name == name) return s; return null; }
		}

		public void AddClip(AnimationClip clip, string newName) {
			if (clip == null) { Debug.LogError("AddClip: the clip is null"); return; }
			AnimationState s = this[newName];
			if (s == null) { s = new AnimationState(); s.name = newName; D.states.Add(s); }
			s.clip = clip;
			s.wrapMode = clip.wrapMode;
		}
		public void RemoveClip(string clipName) {
			AnimationState s = this[clipName];
			if (s != null) { D.states.Remove(s); D.queue.Remove(s); }
		}
		public void RemoveClip(AnimationClip clip) {
			D.states.RemoveAll(s => s.clip == clip);
			D.queue.RemoveAll(s => s.clip == clip);
		}
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public int GetClipCount() { return D.states.Count; }

		public bool isPlaying { get { foreach (AnimationState s in D.states) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return defClip != null && Play(defClip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		// A state that is already playing keeps its time; a stopped one starts from its time (0 after Stop).
		public bool Play(string animation, PlayMode mode) {
			AnimationState s = Find(animation);
			if (s == null) return false;
			StopOthers(s, mode);
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		// The switch is at once; the fade length is not simulated.
		public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		// Plays the state beside the others, at the target weight.
		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength) {
			AnimationState s = Find(animation);
			if (s == null) return;
			s.weight = targetWeight;
			if (targetWeight > 0f) s.enabled = true;
		}

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
		// CompleteOthers: starts from 0 once no state plays any more (at once when none plays now).
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) {
			AnimationState s = Find(animation);
			if (s == null) return null;
			if (queue == QueueMode.PlayNow) { StopOthers(s, mode); Restart(s); }
			else if (!isPlaying) Restart(s);
			else if (!D.queue.Contains(s)) D.queue.Add(s);
			return s;
		}

		public void Stop() { foreach (AnimationState s in D.states) Halt(s); D.queue.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { Halt(s); D.queue.Remove(s); } }
		public void Rewind() { foreach (AnimationState s in D.states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }

		// Applies the current times now: here that means firing the events the states' times have passed.
		public void Sample() {
			List<KeyValuePair<AnimationState, AnimationEvent>> fire = new List<KeyValuePair<AnimationState, AnimationEvent>>();
			foreach (AnimationState s in D.states.ToArray())
				if (s.enabled) Collect(s, s.time, Wrap(s), fire);
			Fire(fire);
		}

		public IEnumerator GetEnumerator() { return D.states.ToArray().GetEnumerator(); }

		AnimationState Find(string name) {
			AnimationState s = this[name];
			if (s == null) Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
			return s;
		}
		void StopOthers(AnimationState keep, PlayMode mode) {
			foreach (AnimationState s in D.states)
				if (s != keep && (mode == PlayMode.StopAll || s.layer == keep.layer)) Halt(s);
			D.queue.RemoveAll(q => q != keep && (mode == PlayMode.StopAll || q.layer == keep.layer));
		}
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0f; s.weight = 0f; }
		static void Restart(AnimationState s) { s.enabled = false; s.time = 0f; s.enabled = true; s.weight = 1f; }
		WrapMode Wrap(AnimationState s) {
			if (s.wrapMode != WrapMode.Default) return s.wrapMode;
			return wrapMode != WrapMode.Default ? wrapMode : WrapMode.Once;
		}

		void OnEnable() {
			if (playAutomatically && defClip != null && !isPlaying) Play();
		}

		void Update() {
			float dt = Time.deltaTime;
			List<KeyValuePair<AnimationState, AnimationEvent>> fire = new List<KeyValuePair<AnimationState, AnimationEvent>>();
			foreach (AnimationState s in D.states.ToArray()) {
				if (!s.enabled) continue;
				float to = s.time + dt * s.speed;
				WrapMode w = Wrap(s);
				// Once: the state stops at its end (or at 0 when playing backwards) and rewinds.
				if (w == WrapMode.Once && (to >= s.length || to < 0f)) {
					if (to >= s.length) Collect(s, s.length, w, fire);
					Halt(s);
					continue;
				}
				Collect(s, to, w, fire);
				s.time = to;
			}
			Fire(fire);
			if (D.queue.Count > 0 && !isPlaying) {
				AnimationState q = D.queue[0];
				D.queue.RemoveAt(0);
				Restart(q);
			}
		}

		// Adds the events passed between the state's last event position and `to` (unwrapped time).
		static void Collect(AnimationState s, float to, WrapMode w, List<KeyValuePair<AnimationState, AnimationEvent>> fire) {
			float from = s.evPos, len = s.length;
			bool incl = s.evIncl;
			if (to < from) { s.evPos = to; s.evIncl = true; return; }
			s.evPos = to;
			s.evIncl = false;
			if (s.clip == null || s.clip.list.Count == 0) return;
			List<AnimationEvent> evs = s.clip.list;
			if (len <= 0f || (w != WrapMode.Loop && w != WrapMode.PingPong)) {
				// Once and ClampForever: the position stops at the end.
				float a = Math.Min(from, Math.Max(len, 0f)), b = Math.Min(to, Math.Max(len, 0f));
				foreach (AnimationEvent e in evs)
					if ((incl ? e.time >= a : e.time > a) && e.time <= b) fire.Add(new KeyValuePair<AnimationState, AnimationEvent>(s, e));
				return;
			}
			// Loop and PingPong: walk each pass of the clip; a PingPong pass of odd number runs backwards.
			int k = (int)Math.Floor(from / len);
			for (int n = 0; k * len <= to && n < 1000; k++, n++) {
				float s0 = k * len;
				float lo = Math.Max(from, s0) - s0, hi = Math.Min(to, s0 + len) - s0;
				bool inc = s0 > from ? w == WrapMode.Loop : incl;
				bool back = w == WrapMode.PingPong && (k & 1) == 1;
				for (int i = 0; i < evs.Count; i++) {
					AnimationEvent e = evs[back ? evs.Count - 1 - i : i];
					float p = back ? len - e.time : e.time;
					if ((inc ? p >= lo : p > lo) && p <= hi) fire.Add(new KeyValuePair<AnimationState, AnimationEvent>(s, e));
				}
			}
		}

		// The event's parameter goes with the message: its string, else its object, else a non-zero float or int.
		void Fire(List<KeyValuePair<AnimationState, AnimationEvent>> fire) {
			foreach (KeyValuePair<AnimationState, AnimationEvent> p in fire) {
				AnimationEvent e = p.Value;
				e.animationState = p.Key;
				object arg = null;
				if (!string.IsNullOrEmpty(e.stringParameter)) arg = e.stringParameter;
				else if (e.objectReferenceParameter != null) arg = e.objectReferenceParameter;
				else if (e.floatParameter != 0f) arg = e.floatParameter;
				else if (e.intParameter != 0) arg = e.intParameter;
				try {
					if (arg == null) gameObject.SendMessage(e.functionName);
					else gameObject.SendMessage(e.functionName, arg);
				} catch (Exception x) {
					Debug.LogError(x.InnerException ?? x);
				}
			}
		}
	}
}
