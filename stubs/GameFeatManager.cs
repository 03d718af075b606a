// Stand-in for an ad-wall SDK's scene object: opening the wall is printed.
using System;
using UnityEngine;

public class GameFeatManager : MonoBehaviour
{
	private static GameFeatManager s_instance;

	/// <summary>The one in the scene, or null.</summary>
	public static GameFeatManager GetInstance()
	{
		return s_instance == null ? null : s_instance;
	}

	private void Awake()
	{
		s_instance = this;
	}

	public void loadGF()
	{
		Console.WriteLine("GameFeat wall");
	}
}
