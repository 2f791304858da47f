/*
 * Moves this object in each LateUpdate to the x and z of whichever follow dummy is active,
 * checking normal, then armor, then ghoaul, and keeps its own starting y. If none is active, it
 * keeps tracking the last dummy chosen.
 */
using UnityEngine;

public class ShadowFollow : MonoBehaviour
{
	public Transform normalFollowDummy;
	public Transform armorFollowDummy;
	public Transform ghoaulFollowDummy;
	Transform followDummy;
	Transform _tranform;
	Vector3 _newPos; 

	void Start () {
		_tranform = transform;
		_newPos = _tranform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if(normalFollowDummy.gameObject.active)
		{
			followDummy = normalFollowDummy;
		}
		else if(armorFollowDummy.gameObject.active)
		{
			followDummy = armorFollowDummy;
		}
		else if(ghoaulFollowDummy.gameObject.active)
		{
			followDummy = ghoaulFollowDummy;
		}


		if(followDummy)
		{

			_newPos.z = followDummy.transform.position.z;
			_newPos.x = followDummy.transform.position.x;
			_tranform.position = _newPos;
		}
	
	}
}
