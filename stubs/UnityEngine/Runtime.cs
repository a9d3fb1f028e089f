// Stand-in for the Unity engine (not the engine itself): input, screen, time, saved preferences,
// the application and the log. The host program (EngineHost) sets the input, screen and time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public int fingerId;

		public Touch(TouchPhase _phase, Vector2 _position) { phase = _phase; position = _position; }
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static readonly List<KeyCode> keysUp = new List<KeyCode>();

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		// As on Android, the mouse follows the first touch and stays where it was lifted.
		public static Vector3 mousePosition { get; internal set; }

		public static Touch GetTouch(int _index)
		{
			return current[_index];
		}

		public static bool GetKeyUp(KeyCode _key)
		{
			return keysUp.Contains(_key);
		}

		public static bool GetMouseButton(int _button)
		{
			return _button == 0 && current.Length > 0;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float _seconds) { seconds = _seconds; }
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string _key) { return GetInt(_key, 0); }
		public static int GetInt(string _key, int _default) { object v; return values.TryGetValue(_key, out v) && v is int ? (int)v : _default; }
		public static void SetInt(string _key, int _value) { values[_key] = _value; }
		public static string GetString(string _key) { return GetString(_key, ""); }
		public static string GetString(string _key, string _default) { object v; return values.TryGetValue(_key, out v) && v is string ? (string)v : _default; }
		public static void SetString(string _key, string _value) { values[_key] = _value; }
		public static void DeleteKey(string _key) { values.Remove(_key); }
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		// The change happens at the start of the next frame.
		public static void LoadLevel(int _index)
		{
			EngineHost.RequestLoad(_index);
		}

		public static void LoadLevel(string _name)
		{
			EngineHost.RequestLoad(EngineHost.SceneIndex(_name));
		}

		/// <summary>
		/// The flag is set whatever the platform, while Unity ignores Quit in the editor, which is
		/// the default platform here.
		/// </summary>
		public static void Quit()
		{
			EngineHost.quitRequested = true;
			EngineHost.Print("quit", "");
		}

		public static void OpenURL(string _url)
		{
			EngineHost.Print("url", _url);
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Gives the machine's name, unlike Unity, which returns an identifier generated for the
		/// device.
		/// </summary>
		public static string deviceUniqueIdentifier = Environment.MachineName;
	}

	public static class Debug
	{
		public static void Log(object _message) { EngineHost.Print("log", "" + _message); }
		public static void LogWarning(object _message) { EngineHost.Print("warning", "" + _message); }
		public static void LogError(object _message) { EngineHost.Print("error", "" + _message); }
	}
}
