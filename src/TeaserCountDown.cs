/*
 * Shows a days : hours : minutes : seconds countdown to a set end time, then swaps backgrounds,
 * hides the label and enables the teaser InteractiveObject. Start shows the countdown background
 * and unpauses; Update recomputes remains through Set each frame while unpaused, and Finish pauses
 * so the swap runs once.
 */
using UnityEngine;
using System;

public class TeaserCountDown : MonoBehaviour
{
	/// <summary>
	/// Seconds per day, hour and minute, used to split remains.
	/// </summary>
	private const int calculateDays = 1*24*60*60;
	private const int calculateHours = 1*60*60; 
	private const int calculateMinutes = 1*60;
	
	private float remains;
	private bool isPaused;
	
	private DateTime dtStart;
	public int endYear;
	public int endMonth;
	public int endDay;
	public int endHour;
	public int endMinute;
	private DateTime dtEnd;
	
	private int days;
	private int hours;
	private int minutes;
	private int seconds;
	private int miliseconds;
	
	public InteractiveObject myInteractiveTeaserObject;
	public UILabel myLabel;
	public UISprite BGCountDown;
	public UISprite BGLaunch;
	
	//How the timer works
	void Start()
	{
		BGLaunch.enabled = false;
		BGCountDown.enabled = true;
		myInteractiveTeaserObject.enabled = false;
		
		Set();
		UnPause();
	}
	void Finish()
	{
		BGLaunch.enabled = true;
		BGCountDown.enabled = false;
		myInteractiveTeaserObject.enabled = true;
		
		Pause();
	}
	
	public bool IsPaused()
	{
		return isPaused;
	}
	
	public void Pause()
	{
		isPaused = true;
	}
	
	public void Set()
	{
		dtStart = DateTime.Now.ToUniversalTime();
		// The end is built from the public fields plus seven hours and compared with UTC now;
		// remains is rounded to whole seconds.
		dtEnd = new DateTime(endYear, endMonth, endDay, endHour, endMinute, 0).AddHours(7);
		
		TimeSpan tsRemaining = dtEnd - dtStart;
		remains = (int)Math.Round(tsRemaining.TotalSeconds,0,MidpointRounding.ToEven);
	}
	
	public void UnPause()
	{
		isPaused = false;
	}
	
	void Update()
	{   
		//If time isn't paused
		if (isPaused == false)
		{
			//Refresh the remaining time
			Set();
			
			// Example: remains 90061 gives 1 day, 1 hour, 1 minute and 1 second, shown as "01 : 01
			// : 01 : 01".
			days = (int)(remains / calculateDays);
			float timeLeft = remains % calculateDays;
			hours = (int)(timeLeft / calculateHours);
			timeLeft = timeLeft % calculateHours;
			minutes = (int)(timeLeft / calculateMinutes);
			timeLeft = timeLeft % calculateMinutes;
			seconds = (int)timeLeft;			
		
		//if Time has ended, doesnt show negative time
		if (remains < 0)
		{
			Finish();
			myLabel.enabled = false;
		}
		else
		{
			//Transform our variables to ui labels (take the zero to them)
			myLabel.text = getTheZero(days) + " : " + getTheZero(hours) + " : " + getTheZero(minutes) + " : " + getTheZero(seconds) + string.Empty;
		}
		}
	}
	
	//Adds a "0" to the numbers under 10
	string getTheZero(int number)
	{
		// Values of 10 or more, such as 120 days, are printed unchanged.
		if (number < 10)
		{
			return "0" + number;
		}
		else
		{
			return number.ToString();
		}
	}
}
