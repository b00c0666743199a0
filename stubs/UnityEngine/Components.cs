// Stand-in for the Unity engine's built-in components and assets. There is no renderer, sound device
// or physics solver: each keeps the state that the scripts set and read; the camera's rays are real maths.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// In Unity the first MainCamera is read through Camera.main; this stub exposes it as
	/// mainCamera instead.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		/// <summary>The first live camera tagged MainCamera.</summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject g in Engine.Live())
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.camera != null) return g.camera;
				return null;
			}
		}

		float TanHalf() { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); }
		static float Aspect() { return (float)Screen.width / Screen.height; }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			Vector3 local = new Vector3(nx * TanHalf() * Aspect(), ny * TanHalf(), 1);
			Vector3 dir = transform.rotation * local;
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float sx = (local.x / (local.z * TanHalf() * Aspect()) + 1) / 2 * Screen.width;
			float sy = (local.y / (local.z * TanHalf()) + 1) / 2 * Screen.height;
			return new Vector3(sx, sy, local.z);
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing; isPlaying lasts the clip's length (real time) unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool mute, loop, playOnAwake = true;
		bool playing;
		float playStart;

		void Awake() { if (playOnAwake && clip != null) Play(); }

		public void Play() { playing = true; playStart = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; }
		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.realtimeSinceStartup - playStart < clip.length); }
		}
	}

	public class Texture2D : Object
	{
		/// <summary>
		/// Built from a name only; Unity's Texture2D constructor takes a width and height.
		/// </summary>
		public Texture2D(string name) { this.name = name; }
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Font font;
		public Material material = new Material();
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
	}

	public class AnimationClip : Object
	{
		public AnimationClip(string name) { this.name = name; }
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool isPlaying;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		void Awake() { if (playAutomatically && clip != null) isPlaying = true; }

		public AnimationState this[string clipName]
		{
			get
			{
				AnimationState s;
				// An unknown clip name gets a new state here, whereas Unity's indexer gives null.
				if (!states.TryGetValue(clipName, out s)) states[clipName] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { isPlaying = clip != null; return isPlaying; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>No solver: the push away from the centre is kept as a velocity.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius)
		{
			Vector3 away = transform.position - position;
			// Adds the full force to the velocity with no mass and no weakening with distance,
			// unlike Unity, where the push falls off towards the radius.
			if (away.magnitude <= radius) velocity += away.normalized * force;
		}
	}

	/// <summary>A box: world bounds from its centre and size through the transform.</summary>
	public class Collider : Component
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public bool enabled = true;

		public Bounds bounds
		{
			get
			{
				Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				Quaternion r = transform.rotation;
				Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(transform.TransformPoint(center), ext * 2);
			}
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
