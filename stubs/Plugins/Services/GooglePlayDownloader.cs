// Stand-in for the Google Play expansion-file (OBB) downloader plug-in (GooglePlayDownloader): this machine plays an
// Android device only when the environment variable EXTERNAL_STORAGE names an existing folder; that folder is the
// expansion-file folder, and the main OBB is the file "main.5.com.raldania.sgapp.obb" in it (patch:
// "patch.5.com.raldania.sgapp.obb"; version 5 as the game's cache version). There is no download service: FetchOBB
// only counts the request and logs it (Debug.Log, so "log: ..." for `show`).
using System.IO;
using UnityEngine;

public class GooglePlayDownloader
{
	const string Package = "com.raldania.sgapp";
	const int Version = 5;
	public static int fetchRequests;

	static string Storage()
	{
		string dir = System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
		return !string.IsNullOrEmpty(dir) && Directory.Exists(dir) ? dir : null;
	}

	public static bool RunningOnAndroid()
	{
		return Storage() != null;
	}

	public static string GetExpansionFilePath()
	{
		return Storage();
	}

	public static string GetMainOBBPath(string expansionPath)
	{
		return ObbPath(expansionPath, "main");
	}

	public static string GetPatchOBBPath(string expansionPath)
	{
		return ObbPath(expansionPath, "patch");
	}

	static string ObbPath(string dir, string kind)
	{
		if (dir == null) return null;
		string path = Path.Combine(dir, kind + "." + Version + "." + Package + ".obb");
		return File.Exists(path) ? path : null;
	}

	public static void FetchOBB()
	{
		fetchRequests++;
		Debug.Log("GooglePlayDownloader.FetchOBB: no download service, expansion file not fetched");
	}
}
