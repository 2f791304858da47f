using UnityEngine;

/**************************************************************
*  MoveSample is an example of the MoveBy method.
*  For full documentation visit http://itween.pixelplacement.com
/*************************************************************/ 

public class MoveSample : MonoBehaviour {
	
	void Start () {
		// Moves 2 units along x and back forever, easing both ways; the 0.1 second delay only
		// offsets the start.
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
