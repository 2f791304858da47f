/*
 * Turns off this door's box collider once GameManager reports it unlocked, checked every frame.
 * PlayerUseTrigger sends the player's character to goToPoint for the hammonDoor interactive.
 */
using UnityEngine;

public class HammonDoor : MonoBehaviour 
{
	public InteractiveObject hammonDoor;
	public Transform goToPoint;
	
	// Update is called once per frame
	void Update () 
	{
		if(GameManager.hammondDoorUnlocked)
			gameObject.GetComponent<BoxCollider>().enabled = false;
	}
	
	public void PlayerUseTrigger(Camera_PointAndGo player)
	{
		player.SendCharToInteractive(hammonDoor, goToPoint.position);
	}
}
