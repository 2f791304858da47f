// Stand-in for the Flurry analytics plug-in (FlurryAndroid): no service; sessions and events are kept in public
// static lists for tests and reported for the host's `show` as "event: session start KEY" and "event: NAME k=v k=v".
using System.Collections.Generic;
using System.Text;
using UnityEngine.StandIn;

public class FlurryAndroid
{
	public static readonly List<string> Sessions = new List<string>();
	// Each event as reported after "event: ", its parameters in their dictionary's order.
	public static readonly List<string> Events = new List<string>();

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
		Events.Add(line.ToString());
		Engine.Report("event: " + line);
	}
}
