/*
 * Each time the text is enabled, it slides in from moveDistance to the left while fading in. After
 * textTime seconds it slides a further moveDistance right while fading out. Awake must run first
 * to store the start position and widget; OnEnable resets the timer, so every enable repeats the
 * cycle.
 */
using UnityEngine;

public class SpecialText : MonoBehaviour 
{
	
	Vector3 	startPos;
	float		m_timer;
	
	public	float		duration 	= 0.5f;	
	public 	float		moveDistance = 80.0f;
	
	public	Transform tweenTarget;
	
	public	float		textTime = 5;
	UIWidget	mWidget;
	
	void Awake()
	{
		tweenTarget = transform;
		startPos = tweenTarget.localPosition;
		mWidget = GetComponentInChildren<UIWidget>();

	}
	
	
	void Update()
	{
		if(m_timer < textTime)
		{
			m_timer+= Time.deltaTime;
			// Runs once per cycle, on the frame the timer crosses textTime.
			if(m_timer >= textTime)
			{
				//The time finish, put the text offscreen
				Color transparentColor = mWidget.color;
				Color fadeInColor = mWidget.color;
				transparentColor.a = 0;
				mWidget.color = fadeInColor;
				Vector3 transparentPos = tweenTarget.localPosition;
				Vector3 newPos = transparentPos;
				transparentPos.x += moveDistance;
				tweenTarget.localPosition = newPos;
				
				TweenPosition.Begin(tweenTarget.gameObject, duration, transparentPos);
				TweenColor.Begin(tweenTarget.gameObject, duration, transparentColor);
			}
		}
		
	}
	
	
	void OnEnable()
	{
		m_timer = 0;
		Color inscreenColor = mWidget.color;
		Color transparentColor = mWidget.color;
		inscreenColor.a = 1;
		transparentColor.a = 0;
		mWidget.color = transparentColor;
		// Resetting to startPos first keeps repeated enables from drifting the text.
		tweenTarget.localPosition = startPos;
		Vector3 inscreen = tweenTarget.localPosition;
		Vector3 transparentPos = inscreen;
		transparentPos.x -= moveDistance;
		tweenTarget.localPosition = transparentPos;
		TweenPosition.Begin(tweenTarget.gameObject, duration, inscreen);
		TweenColor.Begin(tweenTarget.gameObject, duration, inscreenColor);
	}
}
