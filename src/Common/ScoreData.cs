/*
 * A value type that pairs a score with the cat that earned it; as a struct, it is copied on
 * assignment, so Reset on a copy leaves the original unchanged.
 */
using System;
using UnityEngine;

namespace Common
{
	[System.Serializable]
	public struct ScoreData
	{
		public int   score;
		public Enums.CatTypes catType;

		public ScoreData(int __score, Enums.CatTypes __type)
		{
			score = __score;
			catType = __type;
		}

		public void Reset()
		{
			score = 0;
			catType = Enums.CatTypes.white;
		}

		public void Log()
		{
			Debug.Log("score: " + score + " cat: " + catType);
		}
	}
}
