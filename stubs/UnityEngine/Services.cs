// Stand-in for Unity's player services (UnityEngine: Time, Screen, SystemInfo, Input, PlayerPrefs,
// Application, Debug, Gizmos and the inspector attributes). Input is set by the host through its
// Set methods; PlayerPrefs live in memory; level loads, Quit and OpenURL are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>The last frame's seconds, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>Scaled seconds since the start.</summary>
		public static float time => (float)Engine.time;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600 in this stub, whereas Unity reports the current window size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		/// <summary>
		/// Always Desktop here; Unity reports the device the player runs on.
		/// </summary>
		public static DeviceType deviceType => DeviceType.Desktop;
	}

	public enum KeyCode { None, Space, Escape, H, Q }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int tapCount;
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];

		public static bool GetKey(KeyCode key) => held.Contains("key " + key);
		public static bool GetKeyDown(KeyCode key) => Down("key " + key);
		public static bool GetKeyUp(KeyCode key) => Up("key " + key);
		public static bool GetMouseButton(int button) => held.Contains("mouse " + button);
		public static bool GetMouseButtonDown(int button) => Down("mouse " + button);
		public static bool GetButtonDown(string name) => Down("button " + name);
		public static bool GetButtonUp(string name) => Up("button " + name);
		/// <summary>
		/// An axis that was never set reads 0 in this stub, whereas Unity throws for an axis not
		/// defined in its input settings.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

		static bool Down(string id) => held.Contains(id) && !before.Contains(id);
		static bool Up(string id) => !held.Contains(id) && before.Contains(id);

		// The host's part: what the player holds from now on.
		public static void SetKey(KeyCode key, bool down) => Set("key " + key, down);
		public static void SetMouseButton(int button, bool down) => Set("mouse " + button, down);
		public static void SetButton(string name, bool down) => Set("button " + name, down);
		public static void SetAxis(string name, float value) => axes[name] = value;

		static void Set(string id, bool down)
		{
			if (down) held.Add(id);
			else held.Remove(id);
		}

		internal static void EndFrame() => before = new HashSet<string>(held);

		internal static void Reset()
		{
			held.Clear();
			before.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool quitRequested { get; private set; }
		public static readonly List<string> openedURLs = new List<string>();

		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static void LoadLevel(int index) => LoadLevel(Engine.Scenes[index]);
		public static void LoadLevelAsync(string name) => LoadLevel(name);
		public static void LoadLevelAsync(int index) => LoadLevel(index);
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("Application.OpenURL " + url); }

		internal static void Reset()
		{
			loadedLevelName = "";
			quitRequested = false;
			openedURLs.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		/// <summary>
		/// These overloads draw nothing here; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class HideInInspector : Attribute { }

	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here, whereas Unity keeps them in its min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
