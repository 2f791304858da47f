/*
 * Moves this object by posVector over moveTime seconds once, at start.
 */
using UnityEngine;

public class MenuMoveTest : MonoBehaviour {

	public Vector3 posVector;
	public float moveTime;

	
	// Use this for initialization
	void Start () {
		iTween.MoveBy(this.gameObject, posVector, moveTime);
	}
}
