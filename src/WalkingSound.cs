/*
 * Attaches itself to the object named Character and plays a footstep clip whenever that
 * character's navigation agent has a path, choosing a new pitch on each restart and stopping when
 * there is no path.
 */
using UnityEngine;

public class WalkingSound : MonoBehaviour
{

	public AudioClip StepClip;
	public Camera_PointAndGo myCPaG;
	
	public float stepTime;
	float waitTime;
	
	void Start ()
	{
		GameObject character = GameObject.Find ("Character");
		transform.parent = character.transform;
		transform.localPosition = Vector3.zero;
		audio.clip = StepClip;	
		
	}
	
	void Update ()
	{
		if (myCPaG.charToFollowNMAgent.hasPath) {
						if (audio.isPlaying) {
								return;
						}
						audio.Play ();
						// The pitch is chosen only when playback restarts, so each step sound gets
						// one random pitch between 0.9 and 1.4.
						audio.pitch = Random.Range (0.9f, 1.4f);
				} else {
					audio.Stop ();
				}
	}
}
