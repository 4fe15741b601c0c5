// Stand-in for the Unity engine (UnityEngine): input, time, application, screen, saved settings and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None, A, D, E, R, S, V, W, Escape, Menu, Plus, Equals, Minus, UpArrow, DownArrow, LeftArrow, RightArrow
	}

	public enum RuntimePlatform { Android, WindowsWebPlayer, OSXWebPlayer }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static Vector3 mouse, lastMouse;
		internal static bool button, buttonDown, buttonUp;
		internal static float scroll;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is tracked, so buttons 1 and 2 always read false here, whereas Unity
		/// reports them too.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && buttonUp; }
		/// <summary>
		/// Names other than Fire1 give false here, whereas Unity throws an ArgumentException for a
		/// button that is not set up.
		/// </summary>
		public static bool GetButton(string name) { return name == "Fire1" && button; }
		public static bool GetButtonDown(string name) { return name == "Fire1" && buttonDown; }
		public static bool GetButtonUp(string name) { return name == "Fire1" && buttonUp; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }

		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				// Keys move the axis straight to -1, 0 or 1 here, whereas Unity eases keyboard
				// axes toward their target according to its input settings.
				case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
				case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
				case "Mouse ScrollWheel": return scroll;
				case "Mouse X": return (mouse.x - lastMouse.x) * 0.1f;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
		static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }
	}

	public static class Time
	{
		public const float frameTime = 1f / 60f;
		public static float timeScale = 1f;
		public static float time;
		internal static float unscaledTime;
		/// <summary>
		/// This is always a fixed 1/60 of a second times timeScale, whereas Unity measures the real
		/// length of the frame.
		/// </summary>
		public static float deltaTime { get { return frameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return frameTime; } }
	}

	public static class Screen
	{
		public static int width = 1024, height = 640;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool quitRequested;
		public static string lastURL;
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void Quit() { quitRequested = true; Debug.Log("Application: quit"); }
		public static void OpenURL(string url) { lastURL = url; Debug.Log("Application: open " + url); }
	}

	// Kept in a plain text file, one key a line, so a save outlives the program.
	public static class PlayerPrefs
	{
		public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "domino-sandbox", "PlayerPrefs.txt");
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null && loadedFrom == path) return values;
				values = new Dictionary<string, string>();
				loadedFrom = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
			}
			return b.ToString();
		}
		static void Write()
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(path, lines);
		}
		/// <summary>
		/// Every change is written to the file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Write(); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v; float f;
			return Values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			return assets.TryGetValue(path, out o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
