/*
 * Each time the widget is enabled, it slides in from the left while fading in, and after textTime
 * seconds it slides further right and fades out. Awake records the home position and the widget,
 * and OnEnable resets the timer and starts the entry tweens. Update counts time and starts the
 * exit tweens.
 */
using UnityEngine;

public class SpecialText2 : MonoBehaviour {
	public  float 		duration = 0.5f;
	public	float		moveDistance = 80.0f;
	private Vector3		startPos;
	public  Transform 	tweenTarget;
	
	private UIWidget 	mWidget;
	private float		m_timer;

	public	float		textTime = 5.0f;

	// Use this for initialization
	void Awake () {
		tweenTarget = transform;
		startPos = tweenTarget.localPosition;
		mWidget = GetComponentInChildren<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_timer < textTime)
		{
			m_timer += Time.deltaTime;
			
			// Runs once per enable, because the outer check stops counting once m_timer reaches
			// textTime.
			if (m_timer >= textTime)
			{
				Color oldCol = mWidget.color;
				Color newCol = mWidget.color;  
				oldCol.a = 0; 			
				mWidget.color = newCol;     
				
				//Move to original position.
				Vector3 endPos = tweenTarget.localPosition;
				Vector3 startPos = endPos;
				// With moveDistance 80, the exit goes from x to x+80, mirroring the entry from
				// x-80.
				endPos.x += moveDistance;
				tweenTarget.localPosition = startPos;
				TweenPosition tween2 = TweenPosition.Begin(tweenTarget.gameObject, duration, endPos);
				tween2.method = UITweener.Method.EaseIn;
				tween2.steeperCurves = true;
				
				TweenColor color2 =  TweenColor.Begin(tweenTarget.gameObject, duration, oldCol);
				color2.method = UITweener.Method.EaseIn;
			}
		}
	}
	
	void OnEnable()
	{
		m_timer = 0;
		Color oldCol = mWidget.color; 	
		Color newCol = mWidget.color;  
		oldCol.a = 1; 
		newCol.a = 0; 
		mWidget.color = newCol;
		// Restores the home position from Awake first, so a previous exit slide does not move
		// where the next entry ends.
		tweenTarget.localPosition = this.startPos;
		
		//Move from Slightly left on x axis to target position.
		Vector3 endPos = tweenTarget.localPosition;
		Vector3 startPos = endPos;
		startPos.x -= moveDistance;
		tweenTarget.localPosition = startPos;
		TweenPosition tween = TweenPosition.Begin(tweenTarget.gameObject, duration, endPos);
		tween.method = UITweener.Method.EaseOut;
		tween.steeperCurves = true;
		
		TweenColor color =  TweenColor.Begin(tweenTarget.gameObject, duration, oldCol);
		color.method = UITweener.Method.EaseOut;
	}
}
