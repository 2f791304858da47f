// Stand-in for the Unity engine's static services: Application, Time, Input (+Touch, TouchPhase, KeyCode),
// Screen, Debug, SystemInfo, QualitySettings, Gizmos and RuntimePlatform, as a desktop player of 1024x768.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public sealed class Application {
		internal static string level;
		public static string loadedLevelName { get { return level ?? ""; } }
		public static int loadedLevel { get { return level == null ? -1 : Engine.sceneOrder.IndexOf(level); } }
		public static int levelCount { get { return Engine.sceneOrder.Count; } }
		public static bool isLoadingLevel { get { return Engine.LoadPending; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static string persistentDataPath {
			get {
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (!string.IsNullOrEmpty(p)) return p;
				return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-standin");
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }

		public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
		public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < Engine.sceneOrder.Count ? Engine.sceneOrder[index] : "#" + index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(index >= 0 && index < Engine.sceneOrder.Count ? Engine.sceneOrder[index] : "#" + index); }
		public static void OpenURL(string url) { Engine.Report("url: " + url); }
		// The player quitting: every running script gets OnApplicationQuit.
		public static void Quit() {
			foreach (GameObject g in Engine.scene.ToArray())
				if (!g.dead_ && g.active_) g.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
		}
	}

	public sealed class Time {
		internal static float fixedAccum, levelStart, real;
		internal static bool inFixed;
		static float dt, scale = 1f, now, smooth = Engine.FrameStep, fixedDt = 0.02f;
		static int frames;

		public static float deltaTime { get { return inFixed ? fixedDt : dt; } }
		public static float time { get { return now; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float fixedDeltaTime { get { return fixedDt; } set { fixedDt = value; } }
		public static float realtimeSinceStartup { get { return real; } }
		public static float unscaledDeltaTime { get { return Engine.FrameStep; } }
		public static float smoothDeltaTime { get { return smooth; } }
		public static float timeSinceLevelLoad { get { return now - levelStart; } }
		public static float fixedTime { get { return now - fixedAccum; } }
		public static int frameCount { get { return frames; } }

		internal static void Advance() {
			frames++;
			dt = Engine.FrameStep * scale;
			now += dt;
			real += Engine.FrameStep;
			smooth += (dt - smooth) * 0.2f;
		}
		internal static void Reset() {
			fixedAccum = levelStart = real = now = dt = 0f;
			scale = 1f; fixedDt = 0.02f; smooth = Engine.FrameStep; frames = 0; inFixed = false;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	// Mouse and keys come from the host (Engine.SetMouse/SetKey); edges are worked out once a frame.
	public sealed class Input {
		internal static Vector3 mouseNext, mouse;
		internal static bool buttonNext, button, buttonWas;
		internal static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysWas = new HashSet<KeyCode>();
		static readonly Touch[] none = new Touch[0];

		internal static void Advance() {
			mouse = mouseNext;
			buttonWas = button; button = buttonNext;
			keysWas = keys; keys = new HashSet<KeyCode>(keysNext);
		}
		internal static void Reset() {
			mouseNext = mouse = Vector3.zero;
			buttonNext = button = buttonWas = false;
			keysNext.Clear(); keys.Clear(); keysWas.Clear();
		}
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && button && !buttonWas; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && !button && buttonWas; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k) || (k == KeyCode.Mouse0 && button); }
		public static bool GetKeyDown(KeyCode k) { return k == KeyCode.Mouse0 ? GetMouseButtonDown(0) : keys.Contains(k) && !keysWas.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return k == KeyCode.Mouse0 ? GetMouseButtonUp(0) : !keys.Contains(k) && keysWas.Contains(k); }
		public static bool anyKey { get { return keys.Count > 0 || button; } }
		public static bool anyKeyDown { get { foreach (KeyCode k in keys) if (!keysWas.Contains(k)) return true; return GetMouseButtonDown(0); } }
		public static Touch[] touches { get { return none; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return none[index]; }
		public static bool multiTouchEnabled { get; set; }
	}

	public sealed class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static float dpi { get { return 96f; } }
	}

	public sealed class Debug {
		static void Write(string level, object message) {
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine(level + text);
			Engine.Report("log: " + text);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Engine.LogException(exception); }
		// Pauses the editor; a player carries on.
		public static void Break() { Console.Error.WriteLine("Debug.Break"); }
		public static bool isDebugBuild { get { return true; } }
	}

	public sealed class SystemInfo {
		public static string deviceModel { get { return "PC (" + Environment.OSVersion.Platform + ")"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public sealed class QualitySettings {
		static readonly string[] levels = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static string[] names { get { return (string[])levels.Clone(); } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Math.Max(0, Math.Min(levels.Length - 1, index)); }
		public static void DecreaseLevel() { SetQualityLevel(level - 1); }
		public static void DecreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(level - 1); }
		public static void IncreaseLevel() { SetQualityLevel(level + 1); }
		public static void IncreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(level + 1); }
	}

	// Editor scene-view drawing: a player never calls OnDrawGizmos, so it only keeps the settings.
	public sealed class Gizmos {
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { /* no scene view to draw in */ }
	}
}
