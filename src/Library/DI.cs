using UnityEngine;

namespace Library
{
	/// <summary>
	/// Timer; TimeEnd logs the milliseconds since TimeStart.
	/// </summary>
	public class DI
	{
		private System.Diagnostics.Stopwatch _stopwatch;

		public void TimeStart()
		{
			_stopwatch = System.Diagnostics.Stopwatch.StartNew();
		}

		public void TimeEnd()
		{
			Debug.Log(_stopwatch.ElapsedMilliseconds + " ms");
		}
	}
}
