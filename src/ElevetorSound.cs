/*
 * Plays the elevator clip at start when gameParams enables it and the player is not returning from
 * the arcade machine, then removes this component once the clip has ended and ElevatorTime has
 * passed.
 */
using UnityEngine;

public class ElevetorSound : MonoBehaviour
{
	
	public AudioClip ElevatorSound;
	
	public float ElevatorTime;
	float waitTime;
	
	void Start ()
	{
		waitTime = ElevatorTime;
		audio.clip = ElevatorSound;
	
		if (Global.Instance.gameParams.showElevator && !GlobalVars.returnFromArcadeMachine) {
			audio.Play();
		}
	}
	
	void Update ()
	{
	
		if (Global.Instance.gameParams.showElevator && !GlobalVars.returnFromArcadeMachine && ElevatorSound) {
			waitTime -= Time.deltaTime;
		
			// Removal waits for both the end of playback and the timer.
			if (audio.isPlaying)
				return;
			if (waitTime < 0) 			
				Destroy(this);
		}

	}
	
}
