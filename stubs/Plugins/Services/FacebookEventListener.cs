// Stand-in for the game's Facebook listener (FacebookEventListener): signing in to Facebook cannot be had here, so an
// asked action is only recorded (Actions, and "event: facebook callback=NAME flag=B signedin=False" for `show`); it
// never signs in, so the callback message is never sent and nothing is posted.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class FacebookEventListener : MonoBehaviour
{
	// The callback name of each action asked, in order.
	public static readonly List<string> Actions = new List<string>();

	public static void DoFacebookAction(GameObject target, string callback, bool flag)
	{
		Actions.Add(callback);
		Engine.Report("event: facebook callback=" + callback + " flag=" + flag + " signedin=False");
	}
}
