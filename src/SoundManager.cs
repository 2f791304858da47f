/*
 * Plays a clip on a new object whose volume ramps from 0 to the target over 5 seconds through
 * iTween. Objects for non-looping clips are destroyed when the clip ends.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public void PlaySound(AudioClip sound, float volume, bool loop) {
		
		GameObject obj = new GameObject("LoopAudio_"+sound.name); 
		AudioSource newAudio = obj.AddComponent<AudioSource>();
		newAudio.clip = sound;

		newAudio.volume = 0.0f;
		newAudio.loop = loop;
		newAudio.Play();
		iTween.AudioTo(obj, volume, 1.0f, 5.0f);	
		if(!loop)
			Destroy(obj, sound.length);
	}

}
