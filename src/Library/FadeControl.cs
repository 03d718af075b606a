using UnityEngine;

namespace Library
{
	/// <summary>
	/// Full-screen colour fade over frame time, drawn in OnGUI.
	/// </summary>
	public class FadeControl : MonoBehaviour
	{
		private float _sec;
		private float _time;
		private Color _from;
		private Color _to;

		public void fade(float sec, Color from, Color to)
		{
			_sec = sec;
			_time = 0;
			_from = from;
			_to = to;
		}

		public bool isActive()
		{
			return _time < _sec;
		}

		void Update()
		{
			_time += Time.deltaTime;
		}

		void OnGUI()
		{
			GUI.color = Color.Lerp(_from, _to, _time / _sec);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		}
	}
}
