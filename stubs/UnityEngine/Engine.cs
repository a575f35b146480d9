// Stand-in for the Unity engine's player loop, the part that a script never names: it keeps the live
// objects, sends the message methods (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy),
// runs Invokes and coroutines, destroys at the end of a frame and switches scenes. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal double waitUntil;
		internal int resumeFrame;
	}

	public static class Engine
	{
		class Pending
		{
			public MonoBehaviour target;
			public string method;
			public double time;
		}

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Object> toDestroy = new List<Object> ();
		static readonly List<Pending> invokes = new List<Pending> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<Action> later = new List<Action> ();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]> ();
		static List<MonoBehaviour> building;
		static string sceneToLoad;
		internal static int frame;

		/// <summary>Every line the engine and the stand-ins print goes here.</summary>
		public static Action<string> Output = Console.WriteLine;

		public static string ActiveScene { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static IEnumerable<GameObject> Roots {
			get { return Live ().Where (g => g.transform.parent == null).ToList (); }
		}

		public static void Print (string line) { if (Output != null) Output (line); }

		internal static IEnumerable<GameObject> Live () { return objects.Where (g => !g.destroyed && !g.inAsset).ToList (); }

		internal static void Later (Action a) { later.Add (a); }

		public static void RegisterScene (string name, Action build) { scenes [name] = build; }

		internal static bool HasScene (string name) { return scenes.ContainsKey (name); }

		/// <summary>Runs build with Awake and OnEnable held back until the whole of it exists.</summary>
		public static void Build (Action build)
		{
			if (building != null) {
				build ();
				return;
			}
			building = new List<MonoBehaviour> ();
			List<MonoBehaviour> made = building;
			try {
				build ();
			} finally {
				building = null;
			}
			foreach (MonoBehaviour b in made) {
				b.pending = false;
				Refresh (b);
			}
		}

		internal static void Register (GameObject go) { objects.Add (go); }

		internal static void Added (Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null)
				return;
			if (building != null) {
				b.pending = true;
				building.Add (b);
			} else {
				Refresh (b);
			}
		}

		/// <summary>Sends Awake on first activation, then OnEnable or OnDisable as the behaviour's state changes.</summary>
		internal static void Refresh (MonoBehaviour b)
		{
			if (b.pending)
				return;
			bool live = !b.destroyed && b.gameObject.activeInHierarchy;
			if (live && !b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
				live = !b.destroyed && b.gameObject.activeInHierarchy;
			}
			bool on = live && b.enabled;
			if (on && !b.isOn) {
				b.isOn = true;
				Call (b, "OnEnable");
			} else if (!on && b.isOn) {
				b.isOn = false;
				Call (b, "OnDisable");
			}
			if (!live)
				coroutines.RemoveAll (c => c.owner == b);
		}

		internal static void RefreshHierarchy (GameObject go)
		{
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ())
				Refresh (b);
			foreach (Transform child in go.transform)
				RefreshHierarchy (child.gameObject);
		}

		public static void LoadScene (string name)
		{
			if (!scenes.ContainsKey (name)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in Roots)
				if (!root.dontDestroyOnLoad && (root.hideFlags & HideFlags.DontSave) != HideFlags.DontSave)
					DestroyNow (root);
			ActiveScene = name;
			Build (scenes [name]);
		}

		internal static void RequestLoad (string name) { sceneToLoad = name; }

		internal static void AddLoad (AsyncOperation op) { loads.Add (op); }

		/// <summary>One frame of dt seconds.</summary>
		public static void Frame (float dt)
		{
			frame++;
			Time.deltaTime = dt;
			Time.now += dt;
			Input.BeginFrame ();

			List<Action> due = later.ToList ();
			later.Clear ();
			foreach (Action a in due)
				Guard (a);

			List<MonoBehaviour> all = Behaviours ();
			foreach (MonoBehaviour b in all)
				if (!b.started && b.isOn && !toDestroy.Contains (b.gameObject)) {
					b.started = true;
					object r = Invoke (b, "Start", new object[0]);
					if (r is IEnumerator)
						StartCoroutine (b, (IEnumerator)r);
				}
			// FixedUpdate runs exactly once per frame here, after Start and before Update,
			// whatever dt is; Unity runs it on a fixed timestep, so one frame may get no call or
			// several.
			foreach (MonoBehaviour b in all)
				if (b.started && b.isOn)
					Call (b, "FixedUpdate");
			foreach (MonoBehaviour b in all)
				if (b.started && b.isOn)
					Call (b, "Update");

			foreach (Pending p in invokes.Where (p => p.time <= Time.now + 1e-6).ToList ()) {
				invokes.Remove (p);
				if (!p.target.destroyed)
					Call (p.target, p.method);
			}

			foreach (Coroutine c in coroutines.ToList ())
				if (!c.done && coroutines.Contains (c) && Ready (c))
					Step (c);

			Input.EndFrame ();
			foreach (Object o in toDestroy.ToList ())
				DestroyNow (o);
			toDestroy.Clear ();

			foreach (AsyncOperation op in loads.ToList ()) {
				op.step++;
				// A load here always takes three frames, reporting 0.3, then 0.6, then 0.9, and
				// switches at the end of the third frame once activation is allowed; in Unity the
				// time depends on the scene being loaded.
				op.progress = op.step >= 3 ? 0.9f : op.step * 0.3f;
				if (op.step >= 3 && op.allowSceneActivation) {
					loads.Remove (op);
					LoadScene (op.scene);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene (name);
			}
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return Live ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>Drops everything a run left behind (objects, pending calls, input, time, stored prefs in memory).</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.Where (g => !g.inAsset).ToList ()) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
				objects.Remove (go);
			}
			toDestroy.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			later.Clear ();
			loads.Clear ();
			sceneToLoad = null;
			ActiveScene = null;
			QuitRequested = false;
			Time.now = 0;
			Time.deltaTime = 0;
			Input.Clear ();
			PlayerPrefs.Unload ();
		}

		internal static void QueueDestroy (Object o) { if (!toDestroy.Contains (o)) toDestroy.Add (o); }

		static void DestroyNow (Object o)
		{
			if (o.destroyed)
				return;
			var go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform)
					DestroyNow (child.gameObject);
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ())
					Leave (b);
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove (go.transform);
				objects.Remove (go);
				return;
			}
			var comp = o as Component;
			// Destroying a Transform does nothing and prints nothing here, while Unity logs an
			// error saying to destroy the GameObject instead.
			if (comp is Transform)
				return;
			if (comp is MonoBehaviour)
				Leave ((MonoBehaviour)comp);
			if (comp != null) {
				comp.destroyed = true;
				comp.gameObject.components.Remove (comp);
			} else {
				o.destroyed = true;
			}
		}

		static void Leave (MonoBehaviour b)
		{
			if (b.isOn) {
				b.isOn = false;
				Call (b, "OnDisable");
			}
			if (b.awoken)
				Call (b, "OnDestroy");
			b.destroyed = true;
			coroutines.RemoveAll (c => c.owner == b);
			invokes.RemoveAll (p => p.target == b);
		}

		/// <summary>Copies a GameObject's hierarchy with its components' field values; references inside the copy point into the copy.</summary>
		internal static Object Instantiate (Object original)
		{
			var go = original as GameObject;
			// A component passed alone is copied by itself, its gameObject still pointing at the
			// original's object, which does not list it; Unity clones the component's whole
			// GameObject and returns the matching component of the copy.
			if (go == null)
				return original.Clone ();
			var map = new Dictionary<Object, Object> ();
			GameObject copy = null;
			Build (() => {
				copy = Copy (go, null, map);
				copy.name = go.name + "(Clone)";
				foreach (Component c in map.Values.OfType<Component> ())
					Repoint (c, map);
			});
			return copy;
		}

		static GameObject Copy (GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (go.name);
			map [go] = copy;
			map [go.transform] = copy.transform;
			copy.tag = go.tag;
			copy.active = go.active;
			copy.hideFlags = go.hideFlags;
			copy.transform.SetParent (parent, false);
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localRotation = go.transform.localRotation;
			copy.transform.localScale = go.transform.localScale;
			foreach (Component c in go.components.Where (c => !(c is Transform))) {
				// MemberwiseClone copies every field, private and non-serialized ones too, where
				// Unity's Instantiate copies serialized fields only; lists and arrays that are not
				// Object arrays stay shared with the original.
				var cc = (Component)c.Clone ();
				cc.gameObject = copy;
				var b = cc as MonoBehaviour;
				if (b != null)
					b.awoken = b.isOn = b.started = false;
				copy.components.Add (cc);
				map [c] = cc;
				Added (cc);
			}
			foreach (Transform child in go.transform)
				Copy (child.gameObject, copy.transform, map);
			return copy;
		}

		static void Repoint (Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType (); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (c);
					Object target;
					if (v is Object && map.TryGetValue ((Object)v, out target))
						f.SetValue (c, target);
					else if (v is Object[]) {
						var arr = (Object[])((Array)v).Clone ();
						for (int i = 0; i < arr.Length; i++)
							if (arr [i] != null && map.TryGetValue (arr [i], out target))
								arr [i] = target;
						f.SetValue (c, arr);
					}
				}
		}

		internal static void AddInvoke (MonoBehaviour b, string method, float time)
		{
			invokes.Add (new Pending { target = b, method = method, time = Time.now + time });
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add (c);
			Step (c);
			return c;
		}

		static bool Ready (Coroutine c)
		{
			if (c.waitFor is Coroutine)
				return ((Coroutine)c.waitFor).done;
			if (c.waitFor is AsyncOperation)
				return ((AsyncOperation)c.waitFor).isDone;
			return c.resumeFrame <= frame && c.waitUntil <= Time.now + 1e-6;
		}

		static void Step (Coroutine c)
		{
			c.waitFor = null;
			bool more = false;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Report (e);
			}
			if (!more) {
				c.done = true;
				coroutines.Remove (c);
				return;
			}
			object y = c.routine.Current;
			c.resumeFrame = frame + 1;
			c.waitUntil = 0;
			if (y is WaitForSeconds)
				c.waitUntil = Time.now + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator)
				c.waitFor = StartCoroutine (c.owner, (IEnumerator)y);
			else if (y is Coroutine || y is AsyncOperation)
				c.waitFor = y;
		}

		/// <summary>Calls a message method by name if the behaviour has one; true when it had.</summary>
		internal static bool Call (MonoBehaviour b, string name, object[] args = null, bool any = false)
		{
			MethodInfo m = Find (b.GetType (), name, args == null ? 0 : args.Length);
			if (m == null && any && args != null && args.Length > 0)
				m = Find (b.GetType (), name, 0);
			if (m == null)
				return false;
			object[] pass = m.GetParameters ().Length == 0 ? new object[0] : args;
			try {
				m.Invoke (b, pass);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
			return true;
		}

		static object Invoke (MonoBehaviour b, string name, object[] args)
		{
			MethodInfo m = Find (b.GetType (), name, args.Length);
			try {
				return m == null ? null : m.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
				return null;
			}
		}

		static MethodInfo Find (Type type, string name, int argc)
		{
			string key = type.FullName + ":" + name + ":" + argc;
			MethodInfo[] found;
			if (!methods.TryGetValue (key, out found)) {
				var list = new List<MethodInfo> ();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where (m => m.Name == name && m.GetParameters ().Length == argc));
				methods [key] = found = list.ToArray ();
			}
			return found.FirstOrDefault ();
		}

		static void Guard (Action a)
		{
			try {
				a ();
			} catch (Exception e) {
				Report (e);
			}
		}

		/// <summary>As Unity's console: the exception is printed and the frame goes on.</summary>
		static void Report (Exception e)
		{
			Print (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}
