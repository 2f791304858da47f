/*
 * Moves the player into an elevator and later opens its doors. ElevatorStart stops the follow
 * camera's NavMeshAgent, clears its path and hides the nav arrow, then teleports the player root
 * to InGoToDummyPosition. OnFinishAnimationUV plays both door animations and, when the camera
 * component was found, fades the camera to OutGoToDummyPosition.
 */
using UnityEngine;

public class Elevator : MonoBehaviour 
{
	public GameObject doorLeft;
	public GameObject doorRight;
	public Transform InGoToDummyPosition;
	public Transform OutGoToDummyPosition;
	
	private Camera cam;
	private Camera_PointAndGo cpgo;
	
	public void ElevatorStart()
	{
		cam = Global.Instance.gameParams.PlayerCamera;
		if(cam.GetComponent<Camera_PointAndGo>() != null)
		{	
			cpgo = cam.GetComponent<Camera_PointAndGo>();
			// With updatePosition and updateRotation off, the agent no longer writes to the
			// transform, so it cannot pull the player back during the teleport.
			cpgo.charToFollowNMAgent.updatePosition = false;
			cpgo.charToFollowNMAgent.updateRotation = false;
			cpgo.charToFollowNMAgent.Stop();
			cpgo.charToFollowNMAgent.ResetPath();
							
			cpgo.navArrow.gameObject.SetActiveRecursively(false);
		}
		
		// The root is the grandparent of the Player object; its Y angle is increased by 90 degrees
		// while X and Z are kept.
		Transform playerRoot = Global.Instance.gameParams.Player.transform.parent.parent.gameObject.transform;
		playerRoot.position = InGoToDummyPosition.position;
		playerRoot.localEulerAngles = new Vector3(playerRoot.localEulerAngles.x , playerRoot.localEulerAngles.y + 90 , playerRoot.localEulerAngles.z);
	}
void Update () 
{
	}
	
private void OnFinishAnimationUV()
{
	OnOpenDoors();
	}
	
private void OnOpenDoors()
{
	doorLeft.animation.Play("Elevator_Door_open_L");
	doorRight.animation.Play("Elevator_Door_open_R");
	
	if(cpgo != null)
		cpgo.CameraFadeOut(OutGoToDummyPosition);
	}
}
