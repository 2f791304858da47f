// Stand-in for the Unity engine's static services: Application, Time, Input (+Touch, TouchPhase, KeyCode),
// Screen, Debug, SystemInfo, QualitySettings, Gizmos and RuntimePlatform, as a desktop player of 1024x768.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine {
	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

	public sealed class Application {
		internal static string level;
		public static string loadedLevelName { get { return level ?? ""; } }
		/// <summary>
		/// This is fixed whatever the host is, while Unity reports the platform the player actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static string persistentDataPath {
			get {
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (!string.IsNullOrEmpty(p)) return p;
				return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-standin");
			}
		}

		public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(name, true); }
		/// <summary>
		/// Nothing is opened; the URL is only passed to Engine.Report, while Unity opens it in the
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Report("url: " + url); }
	}

	public sealed class Time {
		internal static float fixedAccum, levelStart, real;
		internal static bool inFixed;
		static float dt, scale = 1f, now;
		const float fixedDt = 0.02f;
		static int frames;

		public static float deltaTime { get { return inFixed ? fixedDt : dt; } }
		public static float time { get { return now; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float fixedDeltaTime { get { return fixedDt; } }
		public static float realtimeSinceStartup { get { return real; } }
		public static float timeSinceLevelLoad { get { return now - levelStart; } }
		public static int frameCount { get { return frames; } }

		internal static void Advance() {
			frames++;
			dt = Engine.FrameStep * scale;
			now += dt;
			// Real time grows by one fixed FrameStep per frame here, not by the system clock as in
			// Unity, though both ignore timeScale.
			real += Engine.FrameStep;
		}
		internal static void Reset() {
			fixedAccum = levelStart = real = now = dt = 0f;
			scale = 1f; frames = 0; inFixed = false;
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

	public enum KeyCode { RightArrow = 275, LeftArrow = 276, Mouse0 = 323 }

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
		/// <summary>
		/// Only the left button (0) is tracked, so buttons 1 and 2 always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && button && !buttonWas; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && !button && buttonWas; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k) || (k == KeyCode.Mouse0 && button); }
		public static bool GetKeyDown(KeyCode k) { return k == KeyCode.Mouse0 ? GetMouseButtonDown(0) : keys.Contains(k) && !keysWas.Contains(k); }
		public static Touch[] touches { get { return none; } }
	}

	public sealed class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public sealed class Debug {
		static void Write(string level, object message) {
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine(level + text);
			Engine.Report("log: " + text);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		// Pauses the editor; a player carries on.
		public static void Break() { Console.Error.WriteLine("Debug.Break"); }
	}

	public sealed class SystemInfo {
		public static string deviceModel { get { return "PC (" + Environment.OSVersion.Platform + ")"; } }
	}

	public sealed class QualitySettings {
		// Unity's six default levels run from Fastest (0) to Fantastic (5); a player starts at Good (3).
		static int level = 3;
		/// <summary>
		/// The applyExpensiveChanges argument is ignored; only the level number drops, and it stops
		/// at 0.
		/// </summary>
		public static void DecreaseLevel(bool applyExpensiveChanges) { level = Math.Max(0, level - 1); }
		public static int GetQualityLevel() { return level; }
		internal static void Reset() { level = 3; }
	}

	// Editor scene-view drawing: a player never calls OnDrawGizmos, so it only keeps the settings.
	public sealed class Gizmos {
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { /* no scene view to draw in */ }
	}
}
