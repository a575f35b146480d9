// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members the scripts call, behaving as Unity does where a script can
// tell (destroyed objects compare null, Destroy waits for the end of the frame, messages by reflection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
		DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
	}

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		internal Object Clone () { var c = (Object)MemberwiseClone (); c.destroyed = false; return c; }

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy (Object obj)
		{
			if (obj != null)
				Engine.QueueDestroy (obj);
		}

		/// <summary>Root objects only; anything else gets Unity's warning and stays in its scene.</summary>
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go == null)
				return;
			if (go.transform.parent != null) {
				Debug.LogWarning ("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.dontDestroyOnLoad = true;
		}

		public static Object Instantiate (Object original) { return Engine.Instantiate (original); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Instantiate (original); }

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Engine.Live ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c) && !c.destroyed)
							return c;
			return null;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool isAsset;
		internal bool dontDestroyOnLoad;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.Register (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		/// <summary>Part of a prefab registered in Resources.</summary>
		internal bool inAsset { get { return isAsset || transform.parent != null && transform.parent.gameObject.inAsset; } }

		public bool activeInHierarchy {
			get {
				if (!active || destroyed || inAsset)
					return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.RefreshHierarchy (this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			Engine.Added (c);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof(T)); }

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed);
		}

		public T[] GetComponents<T> () { return components.Where (c => c is T && !c.destroyed).Cast<T> ().ToArray (); }

		/// <summary>Depth first from this object, active objects only.</summary>
		public T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy)
				return default(T);
			object own = GetComponent (typeof(T));
			if (own != null)
				return (T)own;
			foreach (Transform child in transform) {
				T found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public bool CompareTag (string t) { return tag == t; }

		public void SendMessage (string methodName) { SendMessage (methodName, null); }

		/// <summary>Calls the method on every MonoBehaviour here; Unity logs an error when none has it.</summary>
		public void SendMessage (string methodName, object value)
		{
			bool received = false;
			// Every MonoBehaviour here is called whether or not the GameObject is active; Unity
			// sends no messages to inactive objects.
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ())
				received |= Engine.Call (b, methodName, value == null ? new object[0] : new[] { value }, true);
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			// The name is matched whole, so a path with '/' that Unity's Find would follow down
			// the hierarchy finds nothing here.
			return Engine.Live ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined simply gives null here (and an empty array in
			// FindGameObjectsWithTag), where Unity throws a UnityException.
			return Engine.Live ().FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Live ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public bool CompareTag (string t) { return gameObject.CompareTag (t); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour)
					Engine.Refresh ((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started, pending;

		public void Invoke (string methodName, float time) { Engine.AddInvoke (this, methodName, time); }
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }

		/// <summary>Keeps the world position, rotation and scale when worldPositionStays, as Unity does.</summary>
		public void SetParent (Transform newParent, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
			}
			Engine.RefreshHierarchy (gameObject);
		}

		static float Div (float a, float b) { return b == 0 ? a : a / b; }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 d = Quaternion.Inverse (rotation) * (p - position), s = lossyScale;
			return new Vector3 (Div (d.x, s.x), Div (d.y, s.y), Div (d.z, s.z));
		}

		/// <summary>Euler degrees in local space.</summary>
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) { position = position + rotation * translation; }

		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}
}
