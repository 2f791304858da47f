/*
 * On the first collider entering this trigger, starts a camera clip on the player camera following
 * camToFollow while animName plays on daniel. hasPlayed blocks repeats; Start hides camToFollow's
 * renderer if it has one.
 */
using UnityEngine;

public class TriggerDanielEnter : MonoBehaviour 
{
	public GameObject daniel;
	public string animName;
	public bool hasPlayed;
	
	public Transform camToFollow;
	
	// Use this for initialization
	void Start () 
	{
		if(camToFollow.gameObject.renderer != null)
			camToFollow.gameObject.renderer.enabled = false;
		
		hasPlayed = false;
	}
	
	 void OnTriggerEnter(Collider other) 
	{
		if(!hasPlayed)
		{
			Camera_Clip clipCam = Global.Instance.gameParams.PlayerCamera.GetComponent<Camera_Clip>(); 		
			clipCam.StartClip_Anim(camToFollow, animName, daniel);
			hasPlayed = true;
		}
	}
}
