// Stand-in for the Unity player loop: the host (examples/Player, the tests) registers the scenes,
// loads them, runs frames and clicks objects. One Frame() call runs coroutines, Start, Update, one
// FixedUpdate, the physics step, LateUpdate, OnGUI, then destroys, a pending screenshot and a pending
// level load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FRAME_TIME = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool building;
		internal static string pendingLoad;
		internal static string pendingCapture;

		private static readonly List<KeyValuePair<string, Action>> _scenes = new List<KeyValuePair<string, Action>>();
		private static readonly HashSet<string> _contacts = new HashSet<string>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		public static string loadedLevelName { get; private set; }

		/// <summary>Adds a scene to the build list; build makes its objects.</summary>
		public static void AddScene(string name, Action build)
		{
			_scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static string SceneName(int index)
		{
			return _scenes[index].Key;
		}

		/// <summary>
		/// Loads a scene now: the old objects are destroyed, the builder runs with Awake held back,
		/// then Awake and OnEnable run for every active behaviour in the order made.
		/// </summary>
		public static void Load(string name)
		{
			Action build = _scenes.Find(s => s.Key == name).Value;
			if (build == null)
				throw new ArgumentException("no scene " + name);
			foreach (var go in objects.ToArray())
				DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			_contacts.Clear();
			loadedLevelName = name;
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (var go in objects.ToArray())
			{
				if (go._prefab || !go.activeInHierarchy)
					continue;
				foreach (var c in go.components.ToArray())
				{
					if (c is MonoBehaviour b)
						b.Wake();
				}
			}
			FlushDestroys();
		}

		/// <summary>Takes an object and its children out of the scene: no Awake, no frames.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go._prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform)
				Prefab(child.gameObject);
			return go;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += FRAME_TIME;
			Time.realtimeSinceStartup += FRAME_TIME;
			Time.deltaTime = FRAME_TIME;

			foreach (var co in coroutines.ToArray())
				co.Resume();
			coroutines.RemoveAll(c => c.done);

			RunStarts();
			Broadcast("Update");
			Broadcast("FixedUpdate");
			StepPhysics();
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			FlushDestroys();

			if (pendingCapture != null)
			{
				File.WriteAllBytes(pendingCapture, Application.BLANK_PNG);
				pendingCapture = null;
			}

			if (pendingLoad != null)
			{
				string scene = pendingLoad;
				pendingLoad = null;
				Load(scene);
			}
		}

		private static void Broadcast(string message)
		{
			foreach (var b in Behaviours())
			{
				if (b.started)
					Send(b, message);
			}
		}

		private static void RunStarts()
		{
			foreach (var b in Behaviours())
			{
				if (!b.started && b.awoken)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
		}

		/// <summary>
		/// Input comes after Start, as in Unity's frame: OnMouseDown then OnMouseUp, only when the object is active and has an enabled Collider.
		/// Returns whether the click reached it.
		/// </summary>
		public static bool Click(GameObject go)
		{
			RunStarts();
			if (go == null || !go.activeInHierarchy)
				return false;
			Collider collider = go.GetComponent<Collider>();
			if (collider == null || !collider.enabled)
				return false;
			foreach (var message in new[] { "OnMouseDown", "OnMouseUp" })
			{
				foreach (var c in go.components.ToArray())
				{
					if (c is MonoBehaviour b)
						Send(b, message);
				}
			}
			return true;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (var c in go.components)
				{
					if (c is MonoBehaviour b && !b._destroyed)
						list.Add(b);
				}
			}
			return list;
		}

		/// <summary>Calls a message method by name, private ones too; a missing one is skipped.</summary>
		internal static void Send(Component target, string name, object arg = null)
		{
			if (target._destroyed)
				return;
			Type type = target.GetType();
			string key = type.FullName + ":" + name;
			if (!_methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1)
						{
							method = m;
							break;
						}
					}
				}
				_methods[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var obj in list)
					DestroyNow(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				foreach (var c in go.components.ToArray())
					DestroyNow(c);
				go._destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.awoken)
					Send(b, "OnDestroy");
				c._destroyed = true;
				if (!(c is Transform))
					c.gameObject.components.Remove(c);
			}
		}

		/// <summary>
		/// Plain physics: gravity and velocity move awake bodies; a body whose collider box starts to
		/// overlap another collider's box stops, and both get OnCollisionEnter.
		/// </summary>
		private static void StepPhysics()
		{
			var colliders = objects.FindAll(o => o.activeInHierarchy).ConvertAll(o => o.GetComponent<Collider>()).FindAll(c => c != null && c.enabled);
			var contacts = new HashSet<string>();
			foreach (var go in objects.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body == null || !go.activeInHierarchy || body.IsSleeping())
					continue;
				if (body.useGravity)
					body.velocity += Physics.gravity * FRAME_TIME;
				Vector3 from = go.transform.position;
				Vector3 to = from + body.velocity * FRAME_TIME;
				Collider own = go.GetComponent<Collider>();
				var hits = new List<Collider>();
				if (own != null && own.enabled)
				{
					foreach (var other in colliders)
					{
						if (other.gameObject != go && other.Overlaps(to, own) && !other.Overlaps(from, own))
							hits.Add(other);
					}
				}
				if (hits.Count == 0)
				{
					go.transform.position = to;
					continue;
				}
				body.velocity = Vector3.zero;
				foreach (var other in hits)
				{
					string pair = go.GetHashCode() + "/" + other.GetHashCode();
					contacts.Add(pair);
					if (_contacts.Contains(pair))
						continue;
					foreach (var c in go.components.ToArray())
						Send(c, "OnCollisionEnter", new Collision(other.gameObject));
					foreach (var c in other.gameObject.components.ToArray())
						Send(c, "OnCollisionEnter", new Collision(go));
				}
			}
			_contacts.Clear();
			_contacts.UnionWith(contacts);
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// yield null or a number waits a frame; WaitForSeconds waits frame time; WWW holds the next frame
	/// until it is done (frames run faster than real time), or 10 s at most.
	/// </summary>
	public class Coroutine : YieldInstruction
	{
		private readonly MonoBehaviour _owner;
		private readonly System.Collections.IEnumerator _routine;
		private Func<bool> _ready;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			_owner = owner;
			_routine = routine;
		}

		internal void Resume()
		{
			if (done)
				return;
			if (_owner == null || !_owner.gameObject.activeInHierarchy)
			{
				done = true;
				return;
			}
			if (_ready())
				Step();
		}

		internal void Step()
		{
			if (!_routine.MoveNext())
			{
				done = true;
				return;
			}
			object current = _routine.Current;
			int frame = Time.frameCount;
			float start = Time.time;
			if (current is WaitForSeconds wait)
				_ready = () => Time.time - start >= wait.seconds - 0.0001f;
			else if (current is WWW www)
				_ready = () => System.Threading.SpinWait.SpinUntil(() => www.isDone, 10000);
			else
				_ready = () => Time.frameCount > frame;
		}
	}
}
