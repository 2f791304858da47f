/*
 * Moves this camera over one second to a target transform with iTween, holds it on that transform
 * while a cutscene runs, then tweens it back to where it started. Either StartClip_ method freezes
 * the followed character's NavMeshAgent and sets the game state to Clip. When the first tween
 * completes, FirstDisplaceEnd plays an animation or sends a message. ClipEnded tweens the camera
 * back, and LastDisplaceEnd unfreezes the agent and sets the state to Walk.
 */
using UnityEngine;

public class Camera_Clip : MonoBehaviour
{
	private const float k_CAM_TIMETOPUTCAM_ONSTART = 1.0f;

	private Camera_PointAndGo cpgo;
	
	private Transform camToFollow;	
	private string animToPlay;
	private GameObject objectToAnim;

	private string functionToCallToStart;
	private GameObject objectToCall;
	
	private Vector3 startCamPos;
	private Quaternion startCamRot;
	
	/// <summary>
	/// True from the end of the first tween until ClipEnded; only then does LateUpdate copy
	/// camToFollow's pose.
	/// </summary>
	private bool clipPlaying;
	
	void Start()
	{
		clipPlaying = false;
	}
	
	void LateUpdate()
	{
		if (GameManager.stateMachine != GameStateMachine.Clip)
			return;
		
		if (clipPlaying)
		{
			transform.position = camToFollow.position;
			transform.rotation = camToFollow.rotation;
		}
		
	}
	
	public void StartClip_Obj(Transform endTranform, string functionToCallToStart, GameObject objectToCall)
	{
		camToFollow = endTranform;	
		// An empty animation name with a null objectToAnim makes FirstDisplaceEnd skip the
		// animation branch.
		animToPlay 	= string.Empty;
		objectToAnim = null;
		
		this.functionToCallToStart = functionToCallToStart;
		this.objectToCall = objectToCall;
		
		StartClip();
	}
	
	public void StartClip_Anim(Transform endTranform, string animToPlay, GameObject objectToAnim)
	{
		clipPlaying = false;
		camToFollow = endTranform;	
		this.animToPlay = animToPlay;
		this.objectToAnim = objectToAnim;
		
		// A null objectToCall makes FirstDisplaceEnd skip the SendMessage branch.
		functionToCallToStart = null;
		objectToCall = null;
		
		StartClip();
	}
	
	private void StartClip()
	{
		clipPlaying = false;
		// ClipEnded tweens the camera back to this saved pose.
		startCamPos = transform.position;
		startCamRot = transform.rotation;	
		
		cpgo =  gameObject.GetComponent<Camera_PointAndGo>();
		
		// The agent stays frozen until LastDisplaceEnd turns these flags back on.
		cpgo.charToFollowNMAgent.updatePosition = false;
		cpgo.charToFollowNMAgent.updateRotation = false;
		cpgo.charToFollowNMAgent.Stop();
		cpgo.charToFollowNMAgent.ResetPath();
		
		GameManager.stateMachine = GameStateMachine.Clip;
		// The oncomplete callback calls FirstDisplaceEnd on this object. RotateTo runs alongside
		// it with no callback.
		iTween.MoveTo(gameObject, iTween.Hash("name", "startClip", "position", camToFollow, "time", k_CAM_TIMETOPUTCAM_ONSTART, "oncomplete", "FirstDisplaceEnd", "oncompletetarget", gameObject));
		iTween.RotateTo(gameObject, iTween.Hash("rotation", camToFollow, "time", k_CAM_TIMETOPUTCAM_ONSTART));
		
	}
	
	public void FirstDisplaceEnd()
	{
		clipPlaying = true;
		if (objectToAnim != null)
		{
			objectToAnim.animation.CrossFade(animToPlay, 0.2f);
			// Passes ClipEnded on this camera to OnEndClip along with the animated object and
			// animation name.
			OnEndClip.AddEndEvent(objectToAnim, animToPlay, gameObject, "ClipEnded");
		}
		if (objectToCall != null)
		{
			objectToCall.SendMessage(functionToCallToStart);
		}
	}
	
	public void ClipEnded()
	{
		clipPlaying = false;
		iTween.MoveTo(gameObject, iTween.Hash("name", "endClip", "position", startCamPos, "time", k_CAM_TIMETOPUTCAM_ONSTART, "oncomplete", "LastDisplaceEnd", "oncompletetarget", gameObject));
		iTween.RotateTo(gameObject, iTween.Hash("rotation", startCamRot.eulerAngles , "time", k_CAM_TIMETOPUTCAM_ONSTART));		
		
	}
		
	public void LastDisplaceEnd()
	{
		// Uses the cpgo that StartClip cached, so a clip must have been started first.
		cpgo.charToFollowNMAgent.updatePosition = true;
		cpgo.charToFollowNMAgent.updateRotation = true;
		GameManager.stateMachine = GameStateMachine.Walk;
	}
}
