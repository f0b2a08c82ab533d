// Stand-in for the Unity engine's runtime services (plain stand-in): Time, Input set by the host, Screen, Application,
// PlayerPrefs kept for the process, Resources read from the Resources folder beside the game, and Debug to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameTime;
		internal static bool inFixedStep;
		static float frameDelta;
		static double clock;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime { get; internal set; }
		public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void BeginFrame(float seconds)
		{
			unscaledDeltaTime = seconds;
			// The frame's delta is not capped here, so one long frame runs every fixed step it has
			// to catch up on. Unity limits deltaTime to Time.maximumDeltaTime.
			frameDelta = seconds * timeScale;
			clock += frameDelta;
			frameTime = (float)clock;
			frameCount++;
		}

		internal static void Reset()
		{
			frameTime = frameDelta = 0f; clock = 0; fixedTime = 0f; timeScale = 1f; inFixedStep = false;
			unscaledDeltaTime = 0f; frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input as the host sets it: keys pressed for the next frame, the pointer (mouse button 0) and touches.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool held, wasHeld;
		public static bool hostPointerHeld;
		public static Vector3 hostPointerPosition;
		public static List<Touch> hostTouches = new List<Touch>();

		public static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
			wasHeld = held;
			held = hostPointerHeld;
			mousePosition = hostPointerPosition;
			touches = hostTouches.ToArray();
		}

		internal static void Reset()
		{
			pressed.Clear(); down.Clear(); held = wasHeld = hostPointerHeld = false;
			hostPointerPosition = mousePosition = Vector3.zero; hostTouches.Clear(); touches = new Touch[0];
		}

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Only button 0 is known here, and any other button always gives false. Unity reports the
		/// real mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		/// <summary>
		/// This gives the game's screen size. In a window, Unity gives the desktop's resolution
		/// instead.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Application
	{
		public static bool quitRequested;
		public static string loadedLevelName { get; internal set; }
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(string name) { Debug.Log("Application: load level " + name); PlayerLoop.pendingLoad = name; }
		/// <summary>
		/// This only sets quitRequested and the loop keeps running, unlike Unity, where Quit closes
		/// the player.
		/// </summary>
		public static void Quit() { Debug.Log("Application: quit"); quitRequested = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory for the process and lost at exit, unlike Unity, which saves
		/// them to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static string Path(string path)
		{
			var dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path) ?? "");
			var name = System.IO.Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir, name + ".*").OrderBy(f => f).FirstOrDefault();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		static Object Load(string path, Type type)
		{
			var file = Path(path);
			if (file == null) return null;
			var name = System.IO.Path.GetFileNameWithoutExtension(file);
			var ext = System.IO.Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".png" || ext == ".jpg")
				return type == typeof(Texture2D) ? (Object)new Texture2D(0, 0) { name = name } : new Sprite { name = name };
			return new TextAsset { name = name, text = File.ReadAllText(file) };
		}
	}

	public static class Debug
	{
		public static readonly List<string> lines = new List<string>();
		static void Write(string line) { lines.Add(line); Console.WriteLine(line); }
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
	}
}
