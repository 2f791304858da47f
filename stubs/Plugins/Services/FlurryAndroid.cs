// Stand-in for the Flurry analytics plug-in (FlurryAndroid): no service; each onStartSession key is kept in the public
// static list Sessions for tests, and the calls are reported for the host's `show` as "event: session start KEY" and
// "event: NAME k=v k=v" (the parameters in their dictionary's order).
using System.Collections.Generic;
using System.Text;
using UnityEngine.StandIn;

public class FlurryAndroid
{
	public static readonly List<string> Sessions = new List<string>();

	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
	{
		Sessions.Add(apiKey);
		Engine.Report("event: session start " + apiKey);
	}

	public static void logEvent(string eventName)
	{
		logEvent(eventName, null);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		StringBuilder line = new StringBuilder(eventName);
		if (parameters != null)
			foreach (KeyValuePair<string, string> p in parameters)
				line.Append(' ').Append(p.Key).Append('=').Append(p.Value);
		Engine.Report("event: " + line);
	}
}
