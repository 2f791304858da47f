// Stand-in for the Unity engine's ParticleSystem: no particles are drawn; it keeps its play state and times.
// A system plays while emitting (for ever when it loops, else for `duration`) and for `startLifetime` after that.
using System;

namespace UnityEngine {
	public class ParticleSystem : Component {
		float t, clock, dieAt;
		bool on, paused, touched;

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float startLifetime { get; set; } = 5f;
		public bool isPlaying { get { return on && !paused; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) {
			Each(withChildren, p => {
				if (!p.on) p.t = 0f;
				p.on = true; p.paused = false; p.touched = true;
				p.dieAt = p.clock + p.startLifetime;
			});
		}
		// Emission ends; the particles already out live on.
		public void Stop(bool withChildren) {
			Each(withChildren, p => { p.on = p.paused = false; p.t = 0f; p.touched = true; });
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) {
			Each(withChildren, p => { p.paused = p.on; p.touched = true; });
		}
		// Removes the particles that are out; a system that has ended its emission stops playing.
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) {
			Each(withChildren, p => { p.dieAt = p.clock; if (!p.loop && p.t >= p.duration) p.on = false; });
		}

		void Each(bool withChildren, Action<ParticleSystem> act) {
			act(this);
			if (withChildren) Children(transform, act);
		}
		static void Children(Transform parent, Action<ParticleSystem> act) {
			foreach (Transform c in parent) {
				ParticleSystem p = c.GetComponent<ParticleSystem>();
				if (p != null) act(p);
				Children(c, act);
			}
		}

		void OnEnable() {
			if (playOnAwake && !touched) Play(false);
		}
		void OnDisable() { on = paused = false; t = 0f; dieAt = clock; touched = false; }

		void Update() {
			if (paused) return;
			float dt = Time.deltaTime;
			clock += dt;
			if (!on) return;
			t += dt;
			if (loop || t < duration) dieAt = clock + startLifetime;
			else if (clock >= dieAt) on = false;
		}
	}
}
