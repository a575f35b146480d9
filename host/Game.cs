// Does Unity's part for the game: registers the scenes and assets, and runs what a player types,
// one command a line, printing what the screen shows after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Game
	{
		/// <summary>
		/// One frame is a sixtieth of a second, so "wait 2" runs Math.Round(2 * 60) = 120 frames.
		/// </summary>
		const float FrameTime = 1f / 60f;
		/// <summary>
		/// Makes Setup run its body once, so Start can call it without registering the scenes and
		/// assets a second time.
		/// </summary>
		static bool ready;
		/// <summary>
		/// The screen lines printed last. PrintChanges diffs against them, and "show" with no
		/// argument replaces them.
		/// </summary>
		static List<string> shown = new List<string> ();

		/// <summary>Registers the scenes and the Resources assets (once).</summary>
		public static void Setup ()
		{
			if (ready)
				return;
			ready = true;
			Assets.Register ();
			Engine.RegisterScene ("Loading", LoadingScene.Build);
			Engine.RegisterScene ("MainMenu", MainMenuScene.Build);
			Engine.RegisterScene ("GamePlay", GamePlayScene.Build);
		}

		/// <summary>Loads the first scene, as the player starts the app.</summary>
		public static void Start ()
		{
			Setup ();
			// With the baseline empty, the first PrintChanges lists every line of the loading
			// screen as added.
			shown.Clear ();
			Engine.LoadScene ("Loading");
			PrintChanges ();
		}

		/// <summary>Runs one command; false when the run should end.</summary>
		public static bool Execute (string line)
		{
			// Text from " #" onward is a trailing comment. A '#' without a space before it stays,
			// so "click A#1 f" keeps "A#1". A line that starts with '#' is skipped whole.
			line = (line.Contains (" #") ? line.Substring (0, line.IndexOf (" #")) : line).Trim ();
			if (line.Length == 0 || line.StartsWith ("#"))
				return true;
			Engine.Print ("> " + line);
			// The line splits into at most three parts: the command, one argument and the rest.
			// Commands that need more re-split the line or take the raw text.
			string[] words = line.Split (new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words [1] : null;
			switch (words [0]) {
			case "quit":
				return false;
			case "wait":
				float seconds;
				if (arg == null || !float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
					Engine.Print ("error: wait needs seconds");
					return true;
				}
				// The loop also stops as soon as a frame requests quitting. "wait 0.5" runs 30
				// frames, and zero or negative seconds run none.
				for (int i = 0; i < Math.Round (seconds * 60) && !Engine.QuitRequested; i++)
					Engine.Frame (FrameTime);
				break;
			case "press":
				// "press" leaves the button held through later commands until "release". Every
				// input change is followed by one frame so scripts can see it.
				Input.SetMouseButton (true);
				Engine.Frame (FrameTime);
				break;
			case "release":
				Input.SetMouseButton (false);
				Engine.Frame (FrameTime);
				break;
			case "tap":
				// A tap spans two frames, one with the button down and one with it up, so the
				// press and the release fall in separate frames.
				Input.SetMouseButton (true);
				Engine.Frame (FrameTime);
				Input.SetMouseButton (false);
				Engine.Frame (FrameTime);
				break;
			case "back":
				Input.PressKey (KeyCode.Escape);
				Engine.Frame (FrameTime);
				break;
			case "click":
				// Splitting into at most four parts keeps spaces inside the argument, so "click
				// Obj Method a b" passes "a b".
				string[] rest = line.Split (new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
				if (rest.Length < 3) {
					Engine.Print ("error: click OBJECT METHOD [ARG]");
					return true;
				}
				// A frame runs only when the call was made. Errors leave the game where it was.
				if (Click (rest [1], rest [2], rest.Length > 3 ? rest [3] : null))
					Engine.Frame (FrameTime);
				break;
			case "touch":
			case "leave":
				// Everything after the command word is the object name, so names with spaces work,
				// as in "touch Main Camera".
				if (Trigger (line.Substring (words [0].Length).Trim (), words [0] == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D"))
					Engine.Frame (FrameTime);
				break;
			case "show":
				if (arg == null) {
					// Printing the full screen also makes it the new baseline. "show" returns
					// without a frame or a diff.
					shown = Screen ();
					foreach (string s in shown)
						Engine.Print ("  " + s);
				} else {
					// Substring(4) drops "show", and the rest, spaces included, is the object
					// name.
					ShowObject (line.Substring (4).Trim ());
				}
				return !Engine.QuitRequested;
			case "prefs":
				foreach (KeyValuePair<string, string> p in PlayerPrefs.All)
					Engine.Print ("  " + p.Key + " = " + p.Value);
				return true;
			default:
				Engine.Print ("error: unknown command " + words [0]);
				return true;
			}
			// Only the commands that broke out of the switch reach this point. The early returns
			// above skip the diff.
			PrintChanges ();
			return !Engine.QuitRequested;
		}

		static void PrintChanges ()
		{
			// Lines are compared as a multiset. Each old line removes one equal new line, so
			// duplicates count. Old [a, a, b] against now [a, c] gives gone [a, b] and added [c].
			List<string> now = Screen ();
			List<string> gone = shown.ToList (), added = now.ToList ();
			foreach (string s in shown)
				if (added.Remove (s))
					gone.Remove (s);
			foreach (string s in gone)
				Engine.Print ("  - " + s);
			foreach (string s in added)
				Engine.Print ("  + " + s);
			shown = now;
		}

		/// <summary>What a button's OnClick does: the method on the object's components, or SetActive on the object.</summary>
		static bool Click (string objectName, string method, string arg)
		{
			// SetActive is handled before the component search because it acts on the GameObject
			// itself. It also looks up inactive objects so it can switch them on, while every
			// other method needs an active object.
			if (method == "SetActive") {
				GameObject any = Find (objectName, false);
				bool value;
				if (any == null || !bool.TryParse (arg, out value)) {
					Engine.Print (any == null ? "error: no object " + objectName : "error: SetActive needs true or false");
					return false;
				}
				any.SetActive (value);
				return true;
			}
			GameObject go = Find (objectName, true);
			if (go == null) {
				Engine.Print ("error: no active object " + objectName);
				return false;
			}
			foreach (Component c in go.GetComponents<Component> ()) {
				// The walk climbs each component's type chain up to Component, because
				// DeclaredOnly lists only the methods a type declares itself. The first method
				// with the right name and the right parameter count wins: zero without an
				// argument, one with it.
				for (Type t = c.GetType (); t != null && t != typeof(Component); t = t.BaseType) {
					MethodInfo m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == (arg == null ? 0 : 1));
					if (m == null)
						continue;
					try {
						// A FormatException from Convert aborts with no frame. An exception thrown
						// inside the called method is printed but still counts as a click, so a
						// frame runs.
						m.Invoke (c, arg == null ? new object[0] : new[] { Convert (arg, m.GetParameters () [0].ParameterType) });
					} catch (FormatException) {
						Engine.Print ("error: " + arg + " is not a " + m.GetParameters () [0].ParameterType.Name);
						return false;
					} catch (TargetInvocationException e) {
						Engine.Print (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
					}
					return true;
				}
			}
			Engine.Print ("error: no " + method + (arg == null ? "()" : "(ARG)") + " on " + objectName);
			return false;
		}

		static object Convert (string arg, Type type)
		{
			// Only int, float and bool are parsed. For a GameObject or a component parameter, the
			// argument is an object name looked up among inactive objects too, and yields null
			// when it is missing. Any other parameter type gets the raw string.
			if (type == typeof(int))
				return int.Parse (arg, CultureInfo.InvariantCulture);
			if (type == typeof(float))
				return float.Parse (arg, CultureInfo.InvariantCulture);
			if (type == typeof(bool))
				return bool.Parse (arg);
			if (type == typeof(GameObject))
				return Find (arg, false);
			if (typeof(Component).IsAssignableFrom (type)) {
				GameObject go = Find (arg, false);
				return go == null ? null : go.GetComponent (type);
			}
			return arg;
		}

		/// <summary>The physics engine's trigger contact: the arm's collider object gets the message with OBJECT's Collider2D.</summary>
		static bool Trigger (string objectName, string message)
		{
			// The first ArmScript found decides the receiver. SendMessage calls OnTriggerEnter2D
			// or OnTriggerExit2D on the arm's object, passing the named object's Collider2D.
			ArmScript arm = UnityEngine.Object.FindObjectOfType<ArmScript> ();
			GameObject other = Find (objectName, true);
			if (arm == null || other == null || other.GetComponent<Collider2D> () == null) {
				Engine.Print (arm == null ? "error: no arm in this scene" : "error: no active object with a collider named " + objectName);
				return false;
			}
			arm.gameObject.SendMessage (message, other.GetComponent<Collider2D> ());
			return true;
		}

		/// <summary>The object by name: an active one first, else (unless activeOnly) an inactive one.</summary>
		internal static GameObject Find (string name, bool activeOnly)
		{
			List<GameObject> all = new List<GameObject> ();
			foreach (GameObject root in Engine.Roots)
				Collect (root, all);
			// The search is depth-first over every root. An active object wins over an earlier
			// inactive one of the same name, and the inactive one is used only when activeOnly is
			// false.
			return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy) ?? (activeOnly ? null : all.FirstOrDefault (g => g.name == name));
		}

		static void Collect (GameObject go, List<GameObject> all)
		{
			// Each parent is added before its children, so among active objects of the same name,
			// an ancestor is found before its descendants.
			all.Add (go);
			foreach (Transform child in go.transform)
				Collect (child.gameObject, all);
		}

		/// <summary>The scene, the game state and watts, then every active object that shows a text, a sprite or score digits.</summary>
		static List<string> Screen ()
		{
			var lines = new List<string> ();
			GameManager manager = UnityEngine.Object.FindObjectOfType<GameManager> ();
			// The header is always the first line. Its state reads "-" when no GameManager is
			// found.
			lines.Add ("scene " + Engine.ActiveScene + " | state " + (manager == null ? "-" : manager.GetCurrentGameState () + "")
				+ " | watts " + GamePrefManager.getPrefsInteger (GamePrefManager.prefWatts));
			foreach (GameObject root in Engine.Roots)
				Shows (root, lines);
			return lines;
		}

		static void Shows (GameObject go, List<string> lines)
		{
			// Returning on activeSelf skips the whole subtree, so no object under an inactive
			// parent is ever listed.
			if (!go.activeSelf)
				return;
			// A score object becomes a single line built from the last character of each child
			// Image's sprite name, in child order. Children showing Score_White_4 and
			// Score_White_2 print "score 42". Its children are not walked further.
			if (go.GetComponent<ScoreScript> () != null) {
				string digits = "";
				foreach (Transform child in go.transform) {
					Image digit = child.GetComponent<Image> ();
					if (digit != null && digit.sprite != null)
						digits += digit.sprite.name.Substring (digit.sprite.name.Length - 1);
				}
				if (digits.Length > 0)
					lines.Add (go.name + ": score " + digits);
				return;
			}
			Text text = go.GetComponent<Text> ();
			if (text != null && text.enabled && text.text.Length > 0)
				lines.Add (go.name + ": \"" + text.text + "\"");
			Image image = go.GetComponent<Image> ();
			// One object can add up to three lines: text, image and sprite. An Image on an object
			// that also has a Button is labelled "button".
			if (image != null && image.enabled && image.sprite != null)
				lines.Add (go.name + ": " + (go.GetComponent<Button> () != null ? "button " : "image ") + image.sprite.name);
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
			if (sprite != null && sprite.enabled && sprite.sprite != null)
				lines.Add (go.name + ": sprite " + sprite.sprite.name);
			foreach (Transform child in go.transform)
				Shows (child.gameObject, lines);
		}

		static void ShowObject (string name)
		{
			GameObject go = Find (name, false);
			if (go == null) {
				Engine.Print ("error: no object " + name);
				return;
			}
			Transform t = go.transform;
			Engine.Print ("  " + go.name + " (tag " + go.tag + ") active " + go.activeSelf + ", in hierarchy " + go.activeInHierarchy
				+ (t.parent == null ? "" : ", parent " + t.parent.name));
			Engine.Print ("  position " + t.position + " local " + t.localPosition + " rotation " + t.eulerAngles + " scale " + t.localScale);
			foreach (Component c in go.GetComponents<Component> ()) {
				if (c is Transform)
					continue;
				var values = new List<string> ();
				if (c is Behaviour)
					values.Add ("enabled " + ((Behaviour)c).enabled);
				// The walk lists only what the component's own types declare, stopping at
				// Component, Behaviour or MonoBehaviour, so inherited base members are left out.
				// Enabled is added above by hand for that reason.
				for (Type type = c.GetType (); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType) {
					foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						values.Add (f.Name + " " + Format (f.GetValue (c)));
					foreach (PropertyInfo p in type.GetProperties (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (p.CanRead && p.GetIndexParameters ().Length == 0)
							values.Add (p.Name + " " + Format (p.GetValue (c)));
				}
				Engine.Print ("  " + c.GetType ().Name + ": " + string.Join (", ", values));
			}
		}

		static string Format (object v)
		{
			// A material prints its _ColorTop and _ColorBottom colours, as set on the Background's
			// Gradient material.
			if (v is Material) {
				var m = (Material)v;
				return m.name + " (top " + m.GetColor ("_ColorTop") + ", bottom " + m.GetColor ("_ColorBottom") + ")";
			}
			// This test comes before the null check, and the comparison goes through the
			// UnityEngine.Object type rather than object.
			if (v is UnityEngine.Object)
				return (UnityEngine.Object)v == null ? "null" : v.ToString ();
			if (v == null)
				return "null";
			if (v is string)
				return "\"" + v + "\"";
			if (v is float)
				return ((float)v).ToString ("0.####", CultureInfo.InvariantCulture);
			if (v is Array)
				return "[" + string.Join (", ", ((Array)v).Cast<object> ().Select (Format)) + "]";
			return v.ToString ();
		}

		// Scene building helpers.

		internal static GameObject Make (string name, GameObject parent = null, string tag = null)
		{
			var go = new GameObject (name);
			if (parent != null)
				go.transform.SetParent (parent.transform, false);
			if (tag != null)
				go.tag = tag;
			return go;
		}

		internal static GameObject Make (string name, GameObject parent, float x, float y, string tag = null)
		{
			GameObject go = Make (name, parent, tag);
			// x and y are in the parent's local units. Under EnemyPanel's 0.0045 scale, 100 local
			// units are 0.45 world units.
			go.transform.localPosition = new Vector3 (x, y, 0);
			return go;
		}

		internal static GameObject Picture (string name, GameObject parent, Sprite sprite, string tag = null)
		{
			GameObject go = Make (name, parent, tag);
			go.AddComponent<Image> ().sprite = sprite;
			return go;
		}

		/// <summary>A UI button: placeholder art named after it, a Button and the CanvasGroup that MenuScript blinks.</summary>
		internal static GameObject Button (string name, GameObject parent, string tag = null)
		{
			// The button's placeholder sprite is built from the button's own name.
			GameObject go = Picture (name, parent, new Sprite (name), tag);
			go.AddComponent<Button> ();
			go.AddComponent<CanvasGroup> ();
			return go;
		}

		internal static Text Label (string name, GameObject parent, string text, string tag = null)
		{
			Text label = Make (name, parent, tag).AddComponent<Text> ();
			label.text = text;
			return label;
		}

		/// <summary>
		/// Returns whatever Assets.Register stored under the path.
		/// </summary>
		internal static Sprite Art (string path) { return Resources.Load<Sprite> (path); }
	}
}
