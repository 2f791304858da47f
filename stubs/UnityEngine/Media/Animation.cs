// Stand-in for the Unity engine's legacy animation: Animation, AnimationState, AnimationClip, AnimationEvent and WrapMode.
// Art is blank, so a clip is a name, a length and its events; playing a state only moves its time and fires the events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4 }

	public class AnimationEvent {
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public class AnimationClip : Object {
		internal readonly List<AnimationEvent> list = new List<AnimationEvent>();
		public float length { get; set; }

		// For the scenes: a blank clip of that name and length.
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		// Events are kept sorted by time; an event with the same time goes after those already there.
		public void AddEvent(AnimationEvent evt) {
			int i = list.Count;
			while (i > 0 && list[i - 1].time > evt.time) i--;
			list.Insert(i, evt);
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
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		// Setting the time of a stopped state, or moving it back, makes the events from there on fire again.
		public float time {
			get { return t; }
			set { t = value; if (!on || value < evPos) { evPos = value; evIncl = true; } }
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
		}
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

		public bool isPlaying { get { foreach (AnimationState s in D.states) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return defClip != null && Play(defClip.name); }
		// Stops the other states (all states share one layer here). A state that is already playing keeps its
		// time; a stopped one starts from its time (0 after Stop).
		public bool Play(string animation) {
			AnimationState s = Find(animation);
			if (s == null) return false;
			StopOthers(s);
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		// The switch is at once; the fade length is not simulated.
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		// Plays the state beside the others, at full weight.
		public void Blend(string animation) {
			AnimationState s = Find(animation);
			if (s == null) return;
			s.weight = 1f;
			s.enabled = true;
		}

		// Starts the state from 0 once no state plays any more (at once when none plays now).
		public AnimationState PlayQueued(string animation) {
			AnimationState s = Find(animation);
			if (s == null) return null;
			if (!isPlaying) Restart(s);
			else if (!D.queue.Contains(s)) D.queue.Add(s);
			return s;
		}

		public void Stop() { foreach (AnimationState s in D.states) Halt(s); D.queue.Clear(); }

		// Applies the current times now: here that means firing the events the states' times have passed.
		public void Sample() {
			List<AnimationEvent> fire = new List<AnimationEvent>();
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
		void StopOthers(AnimationState keep) {
			foreach (AnimationState s in D.states) if (s != keep) Halt(s);
			D.queue.RemoveAll(q => q != keep);
		}
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0f; s.weight = 0f; }
		static void Restart(AnimationState s) { s.enabled = false; s.time = 0f; s.enabled = true; s.weight = 1f; }
		WrapMode Wrap(AnimationState s) {
			if (s.wrapMode != WrapMode.Default) return s.wrapMode;
			return wrapMode != WrapMode.Default ? wrapMode : WrapMode.Once;
		}

		// Plays the default clip, as Unity's playAutomatically (on by default) does.
		void OnEnable() {
			if (defClip != null && !isPlaying) Play();
		}

		void Update() {
			float dt = Time.deltaTime;
			List<AnimationEvent> fire = new List<AnimationEvent>();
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
		static void Collect(AnimationState s, float to, WrapMode w, List<AnimationEvent> fire) {
			float from = s.evPos, len = s.length;
			bool incl = s.evIncl;
			if (to < from) { s.evPos = to; s.evIncl = true; return; }
			s.evPos = to;
			s.evIncl = false;
			if (s.clip == null || s.clip.list.Count == 0) return;
			List<AnimationEvent> evs = s.clip.list;
			if (len <= 0f || (w != WrapMode.Loop && w != WrapMode.PingPong)) {
				// Once: the position stops at the end.
				float a = Math.Min(from, Math.Max(len, 0f)), b = Math.Min(to, Math.Max(len, 0f));
				foreach (AnimationEvent e in evs)
					if ((incl ? e.time >= a : e.time > a) && e.time <= b) fire.Add(e);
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
					if ((inc ? p >= lo : p > lo) && p <= hi) fire.Add(e);
				}
			}
		}

		// The event's string parameter, when it has one, goes with the message.
		void Fire(List<AnimationEvent> fire) {
			foreach (AnimationEvent e in fire) {
				try {
					if (string.IsNullOrEmpty(e.stringParameter)) gameObject.SendMessage(e.functionName);
					else gameObject.SendMessage(e.functionName, e.stringParameter);
				} catch (Exception x) {
					Debug.LogError(x.InnerException ?? x);
				}
			}
		}
	}
}
