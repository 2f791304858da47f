using UnityEngine;

/**************************************************************
*  RotateSample is an example of the RotateBy method.
*  For full documentation visit http://itween.pixelplacement.com
/*************************************************************/ 

public class RotateSample : MonoBehaviour {
	
	void Start () {
		// For RotateBy, x is in full turns, so .25 swings a quarter turn and back on every
		// ping-pong cycle.
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
