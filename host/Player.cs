// The player: does the engine player's part for the game's scenes, driven by one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

public class Player
{
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	// setup runs after the engine is reset and before the scene loads (tests set PlayerPrefs or statics there).
	public Player(string scene, Action setup = null)
	{
		SceneList.Register();
		Engine.Reset();
		if (setup != null)
			setup();
		Engine.Load(scene);
		Engine.Frame();
	}

	// Runs one command and returns what it prints, the echoed command first.
	public List<string> Do(string line)
	{
		var output = new List<string> { "> " + line };
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return output;
		try {
			Run(a, output);
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			output.Add("error: " + e.Message);
		}
		return output;
	}

	void Run(string[] a, List<string> output)
	{
		switch (a[0]) {
		case "wait":
			Engine.Run(F(a[1]));
			break;
		case "click":
		case "hold": {
			// The name may hold spaces (the game names sub-item rows "NAME 0"): all words but hold's seconds.
			string name = string.Join(" ", a, 1, a.Length - (a[0] == "hold" ? 2 : 1));
			GameObject go = Clickable(name);
			if (go == null) { output.Add("error: no active object " + name + " with an enabled collider"); return; }
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			if (a[0] == "hold")
				Engine.Run(F(a[a.Length - 1]));
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Engine.Frame();
			break;
		}
		case "tap":
			Mouse(F(a[1]), F(a[2]), true);
			Engine.Frame();
			Mouse(F(a[1]), F(a[2]), false);
			Engine.Frame();
			break;
		case "drag": {
			float x1 = F(a[1]), y1 = F(a[2]), x2 = F(a[3]), y2 = F(a[4]);
			int frames = Math.Max(1, (int)Math.Round(F(a[5]) / Engine.FrameStep));
			for (int i = 0; i <= frames; i++) {
				float t = (float)i / frames;
				Mouse(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, true);
				Engine.Frame();
			}
			Mouse(x2, y2, false);
			Engine.Frame();
			break;
		}
		case "key": {
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
			Engine.SetKey(key, true);
			Engine.Run(F(a[2]));
			Engine.SetKey(key, false);
			Engine.Frame();
			break;
		}
		case "slider": {
			UISlider slider = All().Where(g => g.name == a[1] && g.active).Select(g => g.GetComponent<UISlider>()).FirstOrDefault(s => s != null);
			if (slider == null) { output.Add("error: no slider " + a[1]); return; }
			slider.sliderValue = F(a[2]);
			Engine.Frame();
			break;
		}
		case "show":
			Show(output);
			break;
		case "where":
			foreach (GameObject go in All().Where(g => g.name == string.Join(" ", a, 1, a.Length - 1))) {
				Vector3 p = go.transform.position;
				output.Add(string.Format(inv, "{0} ({1:0.00}, {2:0.00}, {3:0.00}) {4}", go.name, p.x, p.y, p.z, go.active ? "active" : "inactive"));
			}
			break;
		case "prefs":
			output.AddRange(Engine.PrefsLines());
			break;
		case "quit":
			// What quitting does (the analytics' last event) is shown, as the run ends here.
			Quit();
			output.AddRange(Engine.TakeReports());
			break;
		default:
			output.Add("error: unknown command " + a[0]);
			break;
		}
	}

	// As in Unity, quitting also writes the PlayerPrefs to disk (the game sets some keys without Save).
	public static void Quit()
	{
		foreach (GameObject go in All().Where(g => g.active).ToList())
			go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.Save();
	}

	void Show(List<string> output)
	{
		output.Add("scene: " + Application.loadedLevelName);
		var objects = All().Where(g => g.active).OrderBy(Path, StringComparer.Ordinal).ToList();
		foreach (GameObject go in objects)
			foreach (UILabel label in go.GetComponents<UILabel>())
				if (label.enabled)
					output.Add("label " + Path(go) + ": " + label.text);
		foreach (string text in GUI.LastLabels)
			output.Add("label GUI: " + text);
		foreach (GameObject go in objects)
			if (go.GetComponent<UIButton>() != null || go.GetComponent<UIButtonMessage>() != null || go.GetComponent<UICheckbox>() != null)
				output.Add("active " + Path(go));
		output.AddRange(Engine.TakeReports());
	}

	static void Mouse(float vx, float vy, bool down)
	{
		Engine.SetMouse(vx * Screen.width, vy * Screen.height, down);
	}

	static float F(string s)
	{
		return float.Parse(s, inv);
	}

	public static IEnumerable<GameObject> All()
	{
		return ((Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform))).Select(t => t.gameObject);
	}

	public static string Path(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}

	// The active object of that name (or path ending) whose collider is enabled, as NGUI needs to hit it.
	public static GameObject Clickable(string name)
	{
		return All().FirstOrDefault(g => (g.name == name || Path(g).EndsWith("/" + name)) && g.active
			&& g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled);
	}
}
