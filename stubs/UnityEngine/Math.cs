// Stand-in for Unity's value types and maths helpers (Vector2, Vector3, Quaternion, Color, Rect,
// Ray, RaycastHit, Mathf, Random). A Quaternion here only holds its Euler angles.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0)
		{
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		private Vector3 _euler;

		public static Quaternion identity { get { return new Quaternion(); } }

		public Vector3 eulerAngles { get { return _euler; } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return Euler(new Vector3(x, y, z));
		}

		/// <summary>Angles are kept in 0 to 360, as Unity reports them.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			var q = new Quaternion();
			q._euler = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
			return q;
		}

		private static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	/// <summary>Keeps nothing: GUI draws nowhere.</summary>
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public struct Ray
	{
		public Vector3 origin;

		/// <summary>Raycast tests the origin's point only, so the direction is not kept.</summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static void InitState(int seed)
		{
			_random = new System.Random(seed);
		}

		/// <summary>
		/// NextDouble never returns 1, so value lies in [0, 1), while Unity's Random.value can also
		/// return 1.
		/// </summary>
		public static float value { get { return (float)_random.NextDouble(); } }

		public static float Range(float min, float max)
		{
			// The float result never reaches max, where Unity's float Random.Range includes both
			// ends.
			return min + (max - min) * (float)_random.NextDouble();
		}

		/// <summary>The maximum is excluded; when min is not below max the answer is min.</summary>
		public static int Range(int min, int max)
		{
			return min >= max ? min : _random.Next(min, max);
		}
	}
}
