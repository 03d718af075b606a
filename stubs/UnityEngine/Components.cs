// Stand-in for Unity's built-in components: colliders, rigidbody, renderer and material, camera,
// audio and particles. No drawing, no sound output and only the plain physics Host runs.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>Whether this box overlaps the box of mover placed at center (position and scale).</summary>
		internal bool Overlaps(Vector3 center, Collider mover)
		{
			return Contains(transform.position, transform.localScale, center, mover.transform.localScale, true);
		}

		internal static bool Contains(Vector3 a, Vector3 sizeA, Vector3 b, Vector3 sizeB, bool withZ)
		{
			return Math.Abs(a.x - b.x) < (Math.Abs(sizeA.x) + Math.Abs(sizeB.x)) / 2
				&& Math.Abs(a.y - b.y) < (Math.Abs(sizeA.y) + Math.Abs(sizeB.y)) / 2
				&& (!withZ || Math.Abs(a.z - b.z) < (Math.Abs(sizeA.z) + Math.Abs(sizeB.z)) / 2);
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		internal Collision(GameObject other)
		{
			gameObject = other;
		}
	}

	public enum ForceMode
	{
		Impulse,
	}

	public class Rigidbody : Component
	{
		private bool _sleeping;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;

		/// <summary>An impulse on a body of mass 1.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force;
			_sleeping = false;
		}

		public void Sleep()
		{
			_sleeping = true;
			velocity = Vector3.zero;
		}

		public void WakeUp()
		{
			_sleeping = false;
		}

		public bool IsSleeping()
		{
			return _sleeping;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material("Default");
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(string name)
		{
			this.name = name;
		}
	}

	public class Texture : Object
	{
	}

	/// <summary>Keeps no size or pixels: nothing is drawn.</summary>
	public class Texture2D : Texture
	{
		public static readonly Texture2D whiteTexture = new Texture2D(1, 1);

		public Texture2D(int width, int height)
		{
		}
	}

	/// <summary>Maps the screen onto the world orthographically around the camera's position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				GameObject go = Host.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 origin = transform.position;
			origin.x += (position.x - Screen.width / 2f) * unit;
			origin.y += (position.y - Screen.height / 2f) * unit;
			return new Ray(origin, new Vector3(0, 0, 1));
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A named clip of the given length in seconds; no samples.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>No sound output: keeps what it would play, for how long and how loud.</summary>
	public class AudioSource : Behaviour
	{
		private bool _playing;
		private float _startTime;

		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool playOnAwake = true;

		public bool isPlaying
		{
			get { return _playing && clip != null && (loop || Time.time - _startTime < clip.length); }
		}

		public void Play()
		{
			_playing = true;
			_startTime = Time.time;
		}

		public void Stop()
		{
			_playing = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
