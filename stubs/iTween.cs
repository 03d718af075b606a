// Stand-in for the iTween tweening plug-in: MoveTo (x, y, path, speed or time, easeType, oncomplete)
// and ScaleTo (x, y, time, looptype pingPong, easetype). The tween is a component on the object that
// moves or scales it frame by frame; a new tween of the same kind replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only three ease types: any other iTween ease name, given as a string, makes Enum.Parse in
	/// Launch throw.
	/// </summary>
	public enum EaseType
	{
		linear,
		easeInOutQuad,
		easeInOutCubic,
	}

	/// <summary>
	/// No loop type, unlike iTween, so a looptype of loop throws in Launch.
	/// </summary>
	public enum LoopType
	{
		none,
		pingPong,
	}

	private bool _scale;
	private Vector3[] _points;
	private float _length;
	private float _time;
	private float _elapsed;
	private EaseType _ease;
	private LoopType _loop;
	private string _oncomplete;
	private bool _done;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	private static object Get(Hashtable args, string key)
	{
		foreach (DictionaryEntry entry in args)
		{
			if (string.Equals(entry.Key.ToString(), key, StringComparison.OrdinalIgnoreCase))
				return entry.Value;
		}
		return null;
	}

	private static void Launch(GameObject target, Hashtable args, bool scale)
	{
		foreach (var running in target.GetComponents<iTween>())
		{
			if (running._scale == scale && !running._done)
			{
				running._done = true;
				Destroy(running);
			}
		}
		Vector3 start = scale ? target.transform.localScale : target.transform.position;
		var points = new List<Vector3> { start };
		// The path is followed along straight legs between its points, where iTween draws a curved
		// spline through them.
		if (Get(args, "path") is Vector3[] path)
			points.AddRange(path);
		else
		{
			Vector3 end = start;
			if (Get(args, "x") != null)
				end.x = Convert.ToSingle(Get(args, "x"));
			if (Get(args, "y") != null)
				end.y = Convert.ToSingle(Get(args, "y"));
			points.Add(end);
		}
		var tween = target.AddComponent<iTween>();
		tween._scale = scale;
		tween._points = points.ToArray();
		for (int i = 1; i < points.Count; i++)
			tween._length += Vector3.Distance(points[i - 1], points[i]);
		object speed = Get(args, "speed");
		object time = Get(args, "time");
		tween._time = speed != null ? tween._length / Convert.ToSingle(speed) : time != null ? Convert.ToSingle(time) : 1f;
		object ease = Get(args, "easeType");
		tween._ease = ease == null ? EaseType.linear : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString());
		object loop = Get(args, "looptype");
		tween._loop = loop == null ? LoopType.none : (LoopType)Enum.Parse(typeof(LoopType), loop.ToString());
		tween._oncomplete = Get(args, "oncomplete") as string;
	}

	private float Ease(float t)
	{
		switch (_ease)
		{
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case EaseType.easeInOutCubic:
			return t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t);
		default:
			return t;
		}
	}

	/// <summary>The point at fraction t of the path's length.</summary>
	private Vector3 At(float t)
	{
		float left = _length * t;
		for (int i = 1; i < _points.Length; i++)
		{
			float leg = Vector3.Distance(_points[i - 1], _points[i]);
			if (left <= leg && leg > 0)
				return Vector3.Lerp(_points[i - 1], _points[i], left / leg);
			left -= leg;
		}
		return _points[_points.Length - 1];
	}

	private void Update()
	{
		if (_done)
			return;
		_elapsed += Time.deltaTime;
		float t = _time > 0 ? Mathf.Clamp01(_elapsed / _time) : 1f;
		Vector3 value = At(Ease(t));
		if (_scale)
			transform.localScale = value;
		else
			transform.position = value;
		if (t < 1f)
			return;
		if (_loop == LoopType.pingPong)
		{
			Array.Reverse(_points);
			_elapsed = 0;
			return;
		}
		_done = true;
		Destroy(this);
		if (_oncomplete != null)
			gameObject.SendMessage(_oncomplete);
	}
}
