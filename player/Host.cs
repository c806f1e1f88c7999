/*
 * Drives the game in-process from typed commands. The constructor restores the game's static
 * fields, resets the Engine, sets the screen size, prefs path and random seed, registers the two
 * level builders, loads level 0 and runs two frames. Run parses one command into a tap, click,
 * swipe, key or wait, then steps a few frames so the game can react. It answers with Screen, which
 * lists the last frame's GUI, the enabled GUIText and GUITexture of active objects, and the sounds
 * played since the previous listing. Frames paces each Engine.Step to real time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Plays the engine's part: registers the level builders, loads level 0, runs frames at 30 a second
	/// of real time and turns the typed commands into input. The tests drive it in-process.
	/// </summary>
	public class Host
	{
		/// <summary>
		/// About 0.0333 s. It is both the delta passed to Engine.Step and the real time each frame
		/// is padded to.
		/// </summary>
		public const float FrameTime = 1f / 30;
		/// <summary>
		/// Captured once per process, on the first Host, then written back on every later Host, so
		/// each Host starts from the same static state.
		/// </summary>
		private static Dictionary<FieldInfo, object> initialStatics;

		public Host(int width = 640, int height = 960, string prefsFile = null, int seed = 1)
		{
			// Statics are restored before Engine.Reset and the level load, so the level is built
			// against fresh static values rather than ones left by an earlier Host.
			RestoreStatics();
			Engine.Reset();
			UnityEngine.Screen.width = width;
			UnityEngine.Screen.height = height;
			PlayerPrefs.Path = prefsFile;
			UnityEngine.Random.seed = seed;
			Engine.RegisterLevel(0, Level0.Build);
			Engine.RegisterLevel(1, Level1.Build);
			Engine.LoadLevel(0);
			Frames(2);
		}

		public bool Quit { get { return Engine.QuitRequested; } }

		/// <summary>The game's static fields start as a fresh program's do, as a new start of the player would.</summary>
		private static void RestoreStatics()
		{
			var assemblies = new[] { typeof(GameController).Assembly, typeof(GooglePlayGames.PlayGamesPlatform).Assembly };
			// Open generic type definitions are skipped because their static fields cannot be read
			// without type arguments. Constants and readonly fields are left out, so only settable
			// statics are captured and restored.
			var fields = assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToList();
			if (initialStatics == null)
			{
				// Forces each declaring type's static initializers to run first, so the captured
				// values are the initialized ones and not the type defaults. A type that is
				// already initialized is not run again.
				foreach (var f in fields) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(f.DeclaringType.TypeHandle);
				initialStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
			}
			foreach (var pair in initialStatics) pair.Key.SetValue(null, pair.Value);
		}

		/// <summary>Runs n frames, each taking a thirtieth of a second of real time.</summary>
		public void Frames(int n)
		{
			// Stops early once a quit has been requested, so n is an upper bound on the frames
			// run.
			for (int i = 0; i < n && !Quit; i++)
			{
				// The deadline is taken before the step, so the step's own time counts toward the
				// 1/30 s. A step that runs longer gets no sleep, and the lost time is not made up.
				var next = DateTime.Now.AddSeconds(FrameTime);
				Engine.Step(FrameTime);
				var left = next - DateTime.Now;
				if (left > TimeSpan.Zero) System.Threading.Thread.Sleep(left);
			}
		}

		/// <summary>
		/// Seconds become whole frames with at least one. For example, 1 s gives 30 frames, and
		/// 0.01 s rounds to 0, which is raised to 1.
		/// </summary>
		public void Wait(float seconds) { Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime))); }

		/// <summary>Runs one command and answers the screen, or what the command found.</summary>
		public string Run(string command)
		{
			var words = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return Screen();
			// Everything after the first word, with inner spaces kept, so multi-word texts and
			// names work.
			var rest = command.Trim().Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "tap":
					float x, y;
					// Two numeric words in invariant culture mean screen coordinates. A text such
					// as "tap Play 2" fails the first parse and falls through to the text search.
					if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					    && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
						return TapAt(new Vector2(x, y));
					int n = 1;
					// A trailing integer after the text picks the 1-based occurrence. For example,
					// "tap Buy 2" gives rest "Buy" and n 2, the second matching element. A failed
					// TryParse sets n to 0, so the else branch puts it back to 1.
					if (words.Length > 2 && int.TryParse(words[words.Length - 1], out n))
						rest = rest.Substring(0, rest.LastIndexOf(' ')).Trim();
					else n = 1;
					// Matches either the exact text or the bracketed form that Screen prints for
					// image content, in the order of the last frame's draws.
					var found = Engine.Drawn.Where(e => e.Text == rest || e.Text == "[" + rest + "]").Skip(n - 1).FirstOrDefault();
					return found == null ? "no element " + rest + "\n" + Screen() : TapAt(found.Rect.center);
				case "click":
					var go = GameObject.Find(rest);
					if (go == null) return "no active object " + rest;
					Engine.Click(go);
					Frames(3);
					return Screen();
				case "swipe":
					Swipe(rest);
					return Screen();
				case "key":
					// The key name is matched case-insensitively. An unknown name makes Enum.Parse
					// throw ArgumentException out of Run.
					Input.FeedKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
					Frames(3);
					return Screen();
				case "wait":
					// A non-numeric argument makes float.Parse throw out of Run.
					Wait(float.Parse(rest, CultureInfo.InvariantCulture));
					return Screen();
				case "look":
					return Look(rest);
				case "screen":
					return Screen();
				default:
					return "commands: tap TEXT [N] | tap X Y | click NAME | swipe left|right|up|down | key NAME | wait SECONDS | look NAME | screen | quit";
			}
		}

		private string TapAt(Vector2 point)
		{
			Engine.Tap(point);
			Frames(3);
			return Screen();
		}

		/// <summary>One finger across the screen centre over a few frames; touch y counts from the bottom.</summary>
		public void Swipe(string direction)
		{
			// Any direction other than left, right or up is taken as down.
			var d = direction == "left" ? new Vector2(-1, 0) : direction == "right" ? new Vector2(1, 0) : direction == "up" ? new Vector2(0, 1) : new Vector2(0, -1);
			// Each move is 1/16 of the screen height. At 960 that is 60 px per move, so the three
			// moves travel 180 px from the centre.
			var step = d * (UnityEngine.Screen.height / 16f);
			var pos = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
			// The Began, three Moved and Ended touches are all fed before any of the six frames
			// run.
			Input.FeedTouches(new Touch { position = pos, phase = TouchPhase.Began });
			for (int i = 0; i < 3; i++)
			{
				pos += step;
				Input.FeedTouches(new Touch { position = pos, deltaPosition = step, deltaTime = FrameTime, phase = TouchPhase.Moved });
			}
			Input.FeedTouches(new Touch { position = pos, phase = TouchPhase.Ended });
			Frames(6);
		}

		public string Look(string name)
		{
			// Falls back to a name search over Engine.Objects, so an object that GameObject.Find
			// does not return can still be described.
			var go = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
			if (go == null) return "no object " + name;
			return string.Format("{0} active={1} position={2} components={3}", go.name, go.activeInHierarchy, go.transform.position,
				string.Join(",", go.GetComponents<Component>().Select(c => c.GetType().Name)));
		}

		/// <summary>The last frame's GUI in draw order, the GUIText/GUITexture of active objects, then the sounds since the last print.</summary>
		public string Screen()
		{
			var sb = new StringBuilder();
			foreach (var e in Engine.Drawn)
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0},{3:0},{4:0},{5:0}", e.Kind,
					e.Text.StartsWith("[") ? e.Text : "\"" + e.Text.Replace("\n", "\\n") + "\"", e.Rect.x, e.Rect.y, e.Rect.width, e.Rect.height));
			foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
			{
				foreach (var t in go.GetComponents<GUIText>().Where(t => t.enabled))
					sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Text {0} \"{1}\" {2:0.00}", go.name, t.text, t.material.color.a));
				foreach (var t in go.GetComponents<GUITexture>().Where(t => t.enabled))
					sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Texture {0} [{1}] {2:0.00}", go.name, t.texture == null ? "" : t.texture.name, t.color.a));
			}
			foreach (var s in Audio.Played) sb.AppendLine(s);
			// Clearing the list after printing makes each sound appear in exactly one listing.
			Audio.Played.Clear();
			return sb.ToString();
		}
	}
}
