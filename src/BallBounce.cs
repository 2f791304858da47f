/*
 * Simulates a bouncing height with gravity and a ground spring in FixedUpdate; Update then places
 * the object there, clamped to ground, and squashes it through MegaStretch by how far it sinks.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BallBounce : MonoBehaviour {
	public float radius = 1.0f;
	public float ground;
	public float spring = 10.0f;
	public float py = 1.0f;
	public float vel;
	public float mass = 1.0f;
	public float timescale = 1.0f;

	private MegaStretch mod;
	private MegaModifyObject modobj;

	void FixedUpdate()
	{
		// Calculate our acceleration and velocities
		float dt = Time.fixedDeltaTime * timescale;

		float forces = -9.81f;		// Gravity
		// The spring pushes up only while below ground: ground 0, py -0.5, spring 10 and mass 1
		// add 5 to the -9.81 of gravity.
		if ( py < ground ) 
			forces += spring * ( ground - py ) / mass;

		vel += forces * dt;
		py += vel * dt;
	}

	void Update()
	{
		if ( !mod )
		{
			mod = GetComponent<MegaStretch>();
			modobj = GetComponent<MegaModifyObject>();
		}

		if ( mod )
		{
			Vector3 pos = transform.position;

			float dist = py - ground;
			if ( dist > 0.0f )
				dist = 0.0f;

			float gy = py;
			if ( gy < ground )
				gy = ground;

			if ( mod.amount == 0.0f && dist == 0.0f )
				modobj.enabled = false;
			else
				modobj.enabled = true;

			// Negative only when sunk: sinking 0.5 with radius 1 gives -0.5.
			mod.amount = dist / radius;

			pos.y = gy;

			transform.position = pos;
		}
	}

}
