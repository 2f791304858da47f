/*
 * Tracks how long the object tagged Player stays inside this trigger box. Visits and times are
 * recorded in GameManager's static collections, keyed by roomName, with times kept as strings.
 */
using System;
using UnityEngine;

public class RoomTrigger : MonoBehaviour
{
	public string roomName;
	private GameObject player;
	
	private float timeInRoom;
	
	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	void OnTriggerEnter(Collider collider)
	{
	    if (player.collider == collider)
		{
			if (!GameManager.visitedRooms.Contains(roomName)) {
				GameManager.visitedRooms.Add(roomName);
				// The first entry stores whatever time has built up so far and counts the room
				// once.
				GameManager.timeInRoomDic.Add(roomName, timeInRoom.ToString());
				GameManager.numberOfVisitedRooms++;
			}
			
			timeInRoom = 0f;
	    }
	}
	void OnTriggerExit(Collider collider)
	{
		if (player.collider == collider)
		{
			if (!GameManager.visitedRooms.Contains(roomName)) {
				GameManager.timeInRoomDic.Add(roomName, timeInRoom.ToString());
			} else {
				// Adds this stay to the stored total by parsing the string value and formatting
				// the sum back.
				float current = Convert.ToSingle(GameManager.timeInRoomDic[roomName]);
				float sum = current + timeInRoom;
				GameManager.timeInRoomDic[roomName] = sum.ToString();
			}
			
			timeInRoom = 0f;
		}
	}
	void OnTriggerStay(Collider collider)
	{
		if (player.collider == collider)
		{
			// Accumulates on each physics step while the player's collider overlaps the box.
			timeInRoom += Time.deltaTime;
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		
		Gizmos.matrix = transform.localToWorldMatrix;
		
		BoxCollider bC = gameObject.GetComponent<BoxCollider>();
		Gizmos.DrawWireCube (bC.center, bC.size);
	}
}
