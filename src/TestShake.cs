/*
 * Shakes this object by 0.01 on x and y for 0.3 seconds.
 */
using UnityEngine;

public class TestShake : MonoBehaviour {

	public void DoShake()
	{
		iTween2.ShakePosition(gameObject, new Vector3(0.01f, 0.01f, 0), 0.3f);
	}
}
