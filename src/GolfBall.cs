/*
 * Records the position where a fired ball first hits something, or first moves toward negative x,
 * in collisionPoint and sets collisionFound. Entering a trigger does the same and also sets
 * insideStargate. FireBall applies the launch force and must run first for the collision and x
 * checks to record anything.
 */
using UnityEngine;

public class GolfBall : MonoBehaviour {
	
	 public GameObject dirObj;
	
	public bool collisionFound = false;
	public Vector3 collisionPoint;
	
	public bool isFired = false;
	
	public bool insideStargate = false;
	
	public bool juaz = false;

	// Use this for initialization
	void Start () {
		collisionFound = false;
		isFired = false;
		insideStargate = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isFired && !collisionFound)
		{
			// A negative x velocity is handled like a hit, with the current position stored once.
			if(rigidbody.velocity.x < 0f)
			{
				collisionPoint = transform.position;
				collisionFound = true;
			}
		}
	}
	
	public void FireBall(float forcePower, Vector3 fireDir)
	{
		
		rigidbody.AddForce(fireDir*forcePower);
		
		isFired = true;
	}
	
	void OnCollisionStay(Collision collisionInfo)
	{
	}
	
	void OnCollisionExit(Collision collisionInfo)
	{
		if(juaz)
		{
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(isFired)
		{
			collisionPoint = transform.position;
			collisionFound = true;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Unlike collisions, entering a trigger records the point even before FireBall.
		collisionPoint = transform.position;
		collisionFound = true;
		insideStargate = true;
	}
}
