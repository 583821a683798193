// Stand-in for the Unity engine's time, input, screen, application, saved preferences and
// on-screen keyboard (not rebuilt): each keeps the values the host sets and the scripts read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum KeyCode { A, F, Escape }
	public struct Touch { public TouchPhase phase; public Vector2 position; }

	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		internal static bool mouseUp;
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		/// <summary>The host has no mouse: the first touch stands for it, as on a phone.</summary>
		public static bool GetMouseButton(int button) { return button == 0 && touches.Length > 0 && touches[0].phase < TouchPhase.Ended; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		/// <summary>Ends the frame's touches and releases.</summary>
		internal static void Clear() { mouseUp = false; touches = new Touch[0]; released.Clear(); }
	}

	public static class Screen
	{
		public static int width = 480, height = 320;
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static void OpenURL(string url) { Host.Report("open " + url); }
		public static void Quit() { Host.Report("quit"); }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>Kept in a JSON file whose path the host sets, written on each change.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Load(string file)
		{
			path = file;
			values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}
		static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(values)); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public enum TouchScreenKeyboardType { ASCIICapable }

	/// <summary>An on-screen keyboard that the host closes with a text.</summary>
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public string text;
		public bool done;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			current = new TouchScreenKeyboard { text = text };
			Host.Report("keyboard open: " + text);
			return current;
		}
		internal static void Close(string text)
		{
			if (current == null) return;
			current.text = text;
			current.done = true;
			current = null;
		}
	}

	public static class iPhoneSettings
	{
		public static string name { get { return Environment.MachineName; } }
	}
}
