/*
 * Slides door by k_OPEN_DISTANCE on X with iTween when any collider enters this trigger and back
 * when one leaves. When opening completes, DoorOpen disables objectToDisable, which
 * InteractiveObject sets for purchase doors.
 */
using UnityEngine;
using System.Collections;

public class OpenDoor : MonoBehaviour 
{
	private Vector3 closeTransform;
	const float k_OPEN_DISTANCE = 2;
	
	public GameObject door;
	private Vector3 amountToOpen;
	public GameObject objectToDisable;
	
	private bool isInside;
	
	// Use this for initialization
	void Start () 
	{
		amountToOpen = new Vector3(k_OPEN_DISTANCE,0,0);
		// The closed position is captured once and every move is based on it.
		closeTransform = door.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Entry opens only when not already inside; any exit clears the flag and closes.
		if(!isInside)
		{
			isInside = true;
			StartCoroutine(OpenTheDoor());
		}
	}
	
	public IEnumerator OpenTheDoor()
	{
		iTween.Stop(door);
		// Each move stops the running tween, waits 0.1 s and snaps the door to fully closed or
		// fully open, so an interrupted move restarts from an end point.
		yield return new WaitForSeconds(0.1f);
		door.transform.position = closeTransform;	
		iTween.MoveAdd(door, iTween.Hash("amount",amountToOpen,"time",1.0f,"oncomplete","DoorOpen","oncompletetarget",gameObject));
	}
	
	public void DoorOpen()
	{
		if(objectToDisable != null)
		{
			objectToDisable.SetActiveRecursively(false);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		isInside = false;
		StartCoroutine(CloseTheDoor());
	}
	
	IEnumerator CloseTheDoor()
	{
		iTween.Stop(door);
		yield return new WaitForSeconds(0.1f);
		door.transform.position = closeTransform + door.transform.TransformDirection(amountToOpen);
		iTween.MoveAdd(door, -amountToOpen, 1.0f);//amount hacia adentro
	}
	
	
}
