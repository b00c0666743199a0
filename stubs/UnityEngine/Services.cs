// Stand-in for the Unity engine's static services (Time, Input, Screen, Application, Resources,
// PlayerPrefs, Debug): simulated time, host-set mouse and touch input, assets read from the shipped
// Resources folder and ints saved to a file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float step)
		{
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1f; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool[] buttons = new bool[4];
		/// <summary>Set by the host, in screen pixels from the bottom left.</summary>
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static bool GetMouseButton(int button) { return buttons[button]; }
		/// <summary>Host side: presses or releases a mouse button.</summary>
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }

		internal static void Reset() { buttons = new bool[4]; mousePosition = Vector3.zero; touches = new Touch[0]; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public enum RuntimePlatform { OSXEditor, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsWebPlayer;
		public static string loadedLevelName = string.Empty;

		/// <summary>At the end of the frame the old scene goes and the named one is built.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	}

	public class TextAsset : Object
	{
		public string text = string.Empty;
	}

	public static class Resources
	{
		/// <summary>The shipped Resources folder, copied beside the game's library.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path)) return Read(file);
			return null;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(folder, path);
			if (!Directory.Exists(dir)) return new Object[0];
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			return Array.ConvertAll(files, f => (Object)Read(f));
		}

		static TextAsset Read(string file)
		{
			TextAsset t = new TextAsset();
			t.name = Path.GetFileNameWithoutExtension(file);
			t.text = File.ReadAllText(file);
			return t;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>The file the ints are kept in; the host or a test may point it elsewhere.</summary>
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;
		static string loadedFrom;

		static Dictionary<string, int> Values()
		{
			if (values != null && loadedFrom == path) return values;
			values = new Dictionary<string, int>();
			loadedFrom = path;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			return values;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Values().TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> p in values) lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}
}
