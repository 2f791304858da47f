// Stand-in for the Unity engine's audio: AudioClip, AudioSource and AudioListener. Nothing is heard; each play is
// recorded as "sound: CLIP" for the host's `show`, and a source plays for its clip's length in scaled time.
using System;
using UnityEngine.StandIn;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; set; }
		// For the scenes: a blank clip of that name and length in seconds.
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour {
		float vol = 1f, pos;
		bool on, paused, touched;

		public AudioClip clip { get; set; }
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return on && !paused; } }

		bool Live { get { return enabled && gameObject.active; } }

		// Restarts the clip, or goes on from where Pause left it.
		public void Play() {
			touched = true;
			if (clip == null || !Live) return;
			if (!paused) pos = 0f;
			paused = false;
			on = true;
			Engine.Report("sound: " + clip.name);
		}
		public void Stop() { touched = true; on = paused = false; pos = 0f; }
		public void Pause() { touched = true; if (on) paused = true; }
		// A one-shot plays beside the source's own clip and does not change isPlaying.
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip != null && Live) Engine.Report("sound: " + clip.name);
		}

		void OnEnable() {
			if (playOnAwake && !touched && clip != null) Play();
		}
		void OnDisable() { on = paused = false; pos = 0f; touched = false; }

		void Update() {
			if (!isPlaying) return;
			if (clip == null) { on = false; return; }
			pos += Time.deltaTime * Math.Abs(pitch);
			if (pos >= clip.length) {
				if (loop && clip.length > 0f) pos %= clip.length;
				else { on = false; pos = 0f; }
			}
		}
	}
}
