// Stand-in for the game's Facebook listener (FacebookEventListener): signing in to Facebook cannot be had here, so an
// asked action is only reported ("event: facebook callback=NAME flag=B signedin=False" for `show`); it
// never signs in, so the callback message is never sent and nothing is posted.
using UnityEngine;
using UnityEngine.StandIn;

public class FacebookEventListener : MonoBehaviour
{
	public static void DoFacebookAction(GameObject target, string callback, bool flag)
	{
		Engine.Report("event: facebook callback=" + callback + " flag=" + flag + " signedin=False");
	}
}
