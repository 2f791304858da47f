// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUILayout, GUIStyle and GUISkin. Nothing is drawn; the
// texts of the labels and buttons of the last OnGUI pass are kept in GUI.LastLabels for the host's `show`.
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyle {}

	public class GUISkin : ScriptableObject {}

	public static class GUI {
		// Texts shown in the last OnGUI pass, in the order they were drawn.
		public static List<string> LastLabels = new List<string>();
		// The engine loop calls this before each OnGUI pass.
		internal static void BeginFrame() { LastLabels.Clear(); GUILayout.groups = 0; }

		public static void Label(Rect position, string text) { LastLabels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { LastLabels.Add(text); }
		// No click ever reaches an immediate-mode button here.
		public static bool Button(Rect position, string text) { LastLabels.Add(text); return false; }
		// A texture shows no text, so nothing is kept for it.
		public static void DrawTexture(Rect position, Texture image) {}
	}

	public static class GUILayout {
		internal static int groups;
		public static void Label(string text) { GUI.LastLabels.Add(text); }
		public static bool Button(string text) { GUI.LastLabels.Add(text); return false; }
		// Groups only nest the layout; an unbalanced End is reported as Unity does.
		public static void BeginHorizontal() { groups++; }
		public static void EndHorizontal() {
			if (groups > 0) groups--;
			else Debug.LogError("GUILayout: EndHorizontal without a matching BeginHorizontal");
		}
	}
}
