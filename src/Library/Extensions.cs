using UnityEngine;

namespace Library
{
	/// <summary>
	/// Shortcuts for one axis of a Transform's world position or local scale, and for strings.
	/// </summary>
	public static class Extensions
	{
		public static void SetPosX(this Transform transform, float x)
		{
			Vector3 pos = transform.position;
			pos.x = x;
			transform.position = pos;
		}

		public static void SetPosY(this Transform transform, float y)
		{
			Vector3 pos = transform.position;
			pos.y = y;
			transform.position = pos;
		}

		public static void SetPosZ(this Transform transform, float z)
		{
			Vector3 pos = transform.position;
			pos.z = z;
			transform.position = pos;
		}

		public static void AddPosX(this Transform transform, float x)
		{
			transform.SetPosX(transform.position.x + x);
		}

		public static void AddPosY(this Transform transform, float y)
		{
			transform.SetPosY(transform.position.y + y);
		}

		public static void SetScaleX(this Transform transform, float x)
		{
			Vector3 scale = transform.localScale;
			scale.x = x;
			transform.localScale = scale;
		}

		public static void SetScaleY(this Transform transform, float y)
		{
			Vector3 scale = transform.localScale;
			scale.y = y;
			transform.localScale = scale;
		}

		public static void MultiScaleX(this Transform transform, float x)
		{
			transform.SetScaleX(transform.localScale.x * x);
		}

		public static void Set2DSize(this Transform transform, float size)
		{
			transform.SetScaleX(size);
			transform.SetScaleY(size);
		}

		/// <summary>
		/// The first n characters.
		/// </summary>
		public static string Left(this string str, int n)
		{
			return str.Substring(0, n);
		}
	}
}
