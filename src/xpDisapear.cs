/*
 * Each time it is enabled, slides the object from its mirrored x position back to its start over
 * one second, then deactivates it four seconds after enabling.
 */
using UnityEngine;

public class xpDisapear : MonoBehaviour {
	
	private	float		m_timer;
	public  Transform 	tweenTarget;
	private Vector3		startPos;
	private Vector3		endPos;
	
	// Use this for initialization
	void Awake () {
		tweenTarget = transform;
		endPos = tweenTarget.localPosition;
		startPos = tweenTarget.localPosition;
		// Flipping the sign means an object placed at x 120 enters from x -120.
		startPos.x = -startPos.x;
	}
	
	// Update is called once per frame
	void Update () {
		m_timer -= Time.deltaTime;
		
		if (m_timer <= 0)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void OnEnable()
	{
		m_timer = 4;
		tweenTarget.localPosition = startPos;
		
		TweenPosition tween = TweenPosition.Begin(tweenTarget.gameObject, 1.0f, endPos);
		tween.method = UITweener.Method.EaseOut;
		tween.steeperCurves = true;
	}
}
