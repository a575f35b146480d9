// Stand-in for the Unity engine's runtime services that the scripts call: Time, Input, Debug, PlayerPrefs
// (kept in a file), Resources (answering what the host registered), Application and AsyncOperation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27 }

	public static class Time
	{
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)now; } }
	}

	/// <summary>The host sets the button and keys between frames; the Down calls are true for one frame.</summary>
	public static class Input
	{
		static bool held, down, pendingDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> (), pendingKeys = new HashSet<KeyCode> ();

		public static void SetMouseButton (bool isHeld)
		{
			if (isHeld && !held)
				pendingDown = true;
			held = isHeld;
		}

		public static void PressKey (KeyCode key) { pendingKeys.Add (key); }

		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		internal static void BeginFrame ()
		{
			down = pendingDown;
			pendingDown = false;
			keys.UnionWith (pendingKeys);
			pendingKeys.Clear ();
		}

		internal static void EndFrame ()
		{
			down = false;
			keys.Clear ();
		}

		internal static void Clear ()
		{
			held = down = pendingDown = false;
			keys.Clear ();
			pendingKeys.Clear ();
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Print (message + ""); }
		public static void LogWarning (object message) { Engine.Print ("Warning: " + message); }
		public static void LogError (object message) { Engine.Print ("Error: " + message); }
	}

	/// <summary>Kept in a file (PLAYERPREFS_PATH, else one in the user's local data folder): read at first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable ("PLAYERPREFS_PATH");
				if (string.IsNullOrEmpty (path))
					path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "unity-game", "playerprefs.txt");
				return path;
			}
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FilePath))
						foreach (string line in File.ReadAllLines (FilePath)) {
							int tab = line.IndexOf ('\t');
							if (tab > 0)
								values [line.Substring (0, tab)] = line.Substring (tab + 1);
						}
				}
				return values;
			}
		}

		internal static void Unload () { values = null; }

		/// <summary>Every stored key with its value, for the host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All { get { return Values.OrderBy (p => p.Key).ToList (); } }

		public static int GetInt (string key, int defaultValue = 0)
		{
			string v;
			int i;
			return Values.TryGetValue (key, out v) && int.TryParse (v, out i) ? i : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue (key, out v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value) { Values [key] = value.ToString (); }
		public static void SetString (string key, string value) { Values [key] = value.Replace ("\n", " "); }
		public static void DeleteKey (string key) { Values.Remove (key); }
		public static void DeleteAll () { Values.Clear (); }

		public static void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (FilePath)));
			File.WriteAllLines (FilePath, Values.Select (p => p.Key + "\t" + p.Value));
		}
	}

	/// <summary>Answers what the host registered under a path, as Unity answers from a Resources folder.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]> ();

		/// <summary>A GameObject registered here becomes a prefab: out of every scene, copied by Instantiate.</summary>
		public static void Register (string path, Object asset)
		{
			if (asset is GameObject)
				((GameObject)asset).isAsset = true;
			assets [path] = new[] { asset };
		}

		public static void Register (string path, Object[] sheet) { assets [path] = sheet; }

		public static Object Load (string path)
		{
			Object[] found;
			return assets.TryGetValue (path, out found) ? found [0] : null;
		}

		public static T Load<T> (string path) where T : Object { return Load (path) as T; }

		public static T[] LoadAll<T> (string path) where T : Object
		{
			Object[] found;
			return assets.TryGetValue (path, out found) ? found.OfType<T> ().ToArray () : new T[0];
		}
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal int step;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }

		/// <summary>The switch happens at the end of the frame.</summary>
		public static void LoadLevel (string name) { Engine.RequestLoad (name); }

		/// <summary>Progress climbs to 0.9 over three frames and holds there while activation is not allowed.</summary>
		public static AsyncOperation LoadLevelAsync (string name)
		{
			var op = new AsyncOperation { scene = name };
			if (Engine.HasScene (name)) {
				Engine.AddLoad (op);
			} else {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				op.isDone = true;
				op.progress = 1f;
			}
			return op;
		}

		public static void OpenURL (string url) { Engine.Print ("[device] opens " + url); }

		public static void Quit ()
		{
			Engine.Print ("[device] application quits");
			Engine.QuitRequested = true;
		}
	}
}
