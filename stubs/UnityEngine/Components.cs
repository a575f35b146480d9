// Stand-in for the Unity engine's built-in components and assets that the scripts use (Sprite, AudioClip,
// AudioSource, Animator, CanvasGroup, Renderer, SpriteRenderer, Material, particles, Camera, Collider2D):
// they keep the values that scripts set; the audio source prints what the speaker would play. No drawing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController (string name) { this.name = name; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public Material (string name) { this.name = name; }

		public Color color { get { return GetColor ("_Color"); } set { SetColor ("_Color", value); } }
		public void SetColor (string property, Color value) { colors [property] = value; }

		public Color GetColor (string property)
		{
			Color c;
			return colors.TryGetValue (property, out c) ? c : Color.white;
		}

		internal Material Copy ()
		{
			var m = new Material (name);
			foreach (var p in colors)
				m.colors [p.Key] = p.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		Material own;
		public bool enabled = true;
		public Material sharedMaterial = new Material ("Default");

		/// <summary>The renderer's own copy, made at first use, as in Unity.</summary>
		public Material material {
			get { return own ?? (own = sharedMaterial.Copy ()); }
			set { own = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetBool (string name, bool value) { bools [name] = value; }

		public bool GetBool (string name)
		{
			bool v;
			return bools.TryGetValue (name, out v) && v;
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class Camera : Behaviour { }

	public class Collider2D : Behaviour
	{
		public bool isTrigger = true;
	}

	public class BoxCollider2D : Collider2D { }

	/// <summary>The device's speaker: each play, one-shot, pause and stop prints a line.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Sound ("plays", clip);
		}

		public void PlayOneShot (AudioClip oneShot) { Sound ("plays once", oneShot); }

		public void Pause ()
		{
			isPlaying = false;
			Sound ("pauses", clip);
		}

		public void Stop ()
		{
			if (isPlaying)
				Sound ("stops", clip);
			isPlaying = false;
		}

		void Sound (string what, AudioClip c)
		{
			Engine.Print ("[sound] " + gameObject.name + " " + what + " " + (c == null ? "nothing" : c.name));
		}
	}
}
