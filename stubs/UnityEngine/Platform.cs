// Stand-in for the Unity engine: time, screen, application, player prefs, input, debug output and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;

		internal static void Reset() { time = deltaTime = 0; frameCount = 0; timeScale = 1; }
		internal static void BeginFrame(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Writable fields with fixed defaults; in Unity Screen.width and height are read-only and
		/// report the display.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Always Android and never reachable, whatever runs the program; Unity reports the actual
		/// platform and network state.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		/// <summary>True from LoadLevel until the level is built at the end of the frame.</summary>
		public static bool isLoadingLevel { get { return Engine.IsLoading; } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	/// <summary>Kept in the file the host names (Path), written on every change.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string path;

		public static string Path
		{
			get { return path; }
			set
			{
				path = value;
				values.Clear();
				if (path == null || !File.Exists(path)) return;
				foreach (var line in File.ReadAllLines(path))
				{
					var parts = line.Split(new[] { '\t' }, 3);
					if (parts.Length < 3) continue;
					values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
						: parts[1] == "float" ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
				}
			}
		}

		private static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		private static void Save()
		{
			if (path == null) return;
			using (var w = new StreamWriter(path))
				foreach (var pair in values)
					w.WriteLine(pair.Key + "\t" + (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t"
					            + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public enum KeyCode { None, Escape, Home, Q, S, H, Space, LeftArrow, RightArrow, UpArrow, DownArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>Keys and touches are fed by the host; a key is down for the one frame after it is fed.</summary>
	public static class Input
	{
		private static readonly List<KeyCode> queuedKeys = new List<KeyCode>(), keysDown = new List<KeyCode>();
		private static readonly Queue<Touch[]> queuedTouches = new Queue<Touch[]>();
		private static Touch[] current = new Touch[0];

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static void FeedKey(KeyCode key) { queuedKeys.Add(key); }
		/// <summary>Queues the touches of one frame; frames are used in the order fed.</summary>
		public static void FeedTouches(params Touch[] frame) { queuedTouches.Enqueue(frame); }

		internal static void Reset() { queuedKeys.Clear(); keysDown.Clear(); queuedTouches.Clear(); current = new Touch[0]; }
		internal static void BeginFrame()
		{
			keysDown.AddRange(queuedKeys);
			queuedKeys.Clear();
			current = queuedTouches.Count > 0 ? queuedTouches.Dequeue() : new Touch[0];
		}
		internal static void EndFrame() { keysDown.Clear(); }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard error, where Unity sends the message to its Console window and the
		/// player log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>
		/// Both do nothing here; in Unity DrawLine draws in the Scene view and Break pauses the
		/// Editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void Break() { }
	}

	/// <summary>Loads by base name from the Resources folder beside the program: .png as Texture2D, .guiskin as GUISkin, .ttf as Font.</summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		private static readonly string Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void Reset() { loaded.Clear(); }

		public static Object Load(string name)
		{
			Object obj;
			if (loaded.TryGetValue(name, out obj)) return obj;
			var files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, name + ".*") : new string[0];
			foreach (var file in files)
			{
				switch (System.IO.Path.GetExtension(file).ToLowerInvariant())
				{
					case ".png":
						var header = File.ReadAllBytes(file);
						obj = new Texture2D(ReadBigEndian(header, 16), ReadBigEndian(header, 20)) { name = name };
						break;
					case ".guiskin": obj = new GUISkin { name = name }; break;
					case ".ttf": obj = new Font(name); break;
				}
				if (obj != null) break;
			}
			return loaded[name] = obj;
		}

		private static int ReadBigEndian(byte[] b, int at) { return b.Length < at + 4 ? 0 : (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}
