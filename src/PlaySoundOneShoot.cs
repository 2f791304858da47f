/*
 * Plays audioSound once when PlayClip is called, then removes this component after playback
 * finishes.
 */
using UnityEngine;

public class PlaySoundOneShoot : MonoBehaviour
{

	public AudioClip audioSound;
	
	bool played;
	
	void Start ()
	{
		audio.clip = audioSound;
		played = false;
	}
	
	public void PlayClip ()
	{

		audio.Play ();
		played = true;

	}
	void Update ()
	{
		if (played)
		if (!audio.isPlaying)	
			Destroy(this);
	}
}
