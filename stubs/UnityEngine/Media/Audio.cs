// Stand-in for the Unity engine's audio: AudioClip, AudioSource and AudioListener. Nothing is heard; each play is
// recorded as "sound: CLIP" for the host's `show`, and a source plays for its clip's length in scaled time.
using System;
using UnityEngine.StandIn;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; set; }
		public AudioClip() {}
		// For the scenes: a blank clip of that name and length in seconds.
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
		// While set, no source moves on.
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour {
		float vol = 1f, pos, wait = -1f;
		bool on, paused, touched;

		public AudioClip clip { get; set; }
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return pos; } set { pos = value; } }
		public bool isPlaying { get { return on && !paused; } }

		bool Live { get { return enabled && gameObject.active; } }

		// Restarts the clip, or goes on from where Pause left it.
		public void Play() {
			touched = true;
			wait = -1f;
			if (clip == null || !Live) return;
			if (!paused) pos = 0f;
			paused = false;
			on = true;
			Engine.Report("sound: " + clip.name);
		}
		public void PlayDelayed(float delay) {
			Stop();
			wait = Math.Max(delay, 0f);
		}
		public void Stop() { touched = true; on = paused = false; pos = 0f; wait = -1f; }
		public void Pause() { touched = true; if (on) paused = true; }
		// A one-shot plays beside the source's own clip and does not change isPlaying.
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip != null && Live) Engine.Report("sound: " + clip.name);
		}

		// Plays the clip on a new object at that place, which goes away when the clip ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.volume = volume;
			s.Play();
			Object.Destroy(go, clip.length);
		}

		void OnEnable() {
			if (playOnAwake && !touched && clip != null) Play();
		}
		void OnDisable() { on = paused = false; pos = 0f; touched = false; }

		void Update() {
			if (AudioListener.pause) return;
			float dt = Time.deltaTime;
			if (wait >= 0f) {
				wait -= dt;
				if (wait < 0f) Play();
				return;
			}
			if (!isPlaying) return;
			if (clip == null) { on = false; return; }
			pos += dt * Math.Abs(pitch);
			if (pos >= clip.length) {
				if (loop && clip.length > 0f) pos %= clip.length;
				else { on = false; pos = 0f; }
			}
		}
	}
}
