using UnityEngine;

/// <summary>
/// Plays clips on the attached AudioSource as colliders enter, stay in and leave the trigger, and
/// never cuts off a clip that is already playing.
/// </summary>
public class PlaySoundTrigger : MonoBehaviour
{
	
	public AudioClip initAudioClip;
	public AudioClip[] stayAudioClip;
	public AudioClip exitAudioClip;
	float waitTime;
	
	void OnTriggerEnter (Collider other)
	{
		if (initAudioClip)
		initAudio();
	}

	void OnTriggerStay (Collider other)
	{
		if (stayAudioClip.Length > 0)
			stayAudio (); 
	}
	
	void OnTriggerExit (Collider other)
	{
		if (exitAudioClip)
		exitAudio();	
	}
	
	
	void initAudio ()
	{
		if (audio.isPlaying)
			return;
		
		audio.clip = initAudioClip;
		audio.Play();
	}
	
	void stayAudio ()
	{

		if (audio.isPlaying)
			return;
		
		// The countdown runs only while nothing is playing, so the gap starts after the previous
		// clip ends.
		waitTime -= Time.deltaTime;
		if (waitTime < 0) {
			audio.clip = stayAudioClip[Random.Range(0,stayAudioClip.Length)];
			audio.Play ();
			// The integer overload excludes the maximum, so the next stay clip waits 4, 5 or 6
			// seconds.
			waitTime = Random.Range(4,7);
		}
	}
	
	void exitAudio ()
	{
		// Resetting the timer means a stay clip can play right away on the next visit.
		waitTime = 0;
		if (audio.isPlaying)
			return;
		
		audio.clip = exitAudioClip;
		audio.Play();
	}
}
