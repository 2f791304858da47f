using UnityEngine;

public class NavTransitionArea : MonoBehaviour 
{
	public Transform downPivot;
	public Transform upPivot;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void PlayerUseTrigger(Camera_PointAndGo player)
	{
		// Sends the player to whichever pivot is on the other level: up when below the up pivot,
		// otherwise down.
		if(upPivot.position.y > player.transform.position.y)
			player.SendCharToPos(upPivot.position);
		else
			player.SendCharToPos(downPivot.position);
	}
}
