// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): only the members the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a._destroyed;
			bool bNull = (object)b == null || b._destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && _destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj != null)
				Host.destroyQueue.Add(obj);
		}

		/// <summary>
		/// Clones a GameObject with its hierarchy, or a component's GameObject (returning the clone's
		/// matching component). References into the cloned hierarchy point to the clone's parts.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// Only a GameObject or a Component can be cloned here: any other Object, such as a
			// Material, fails this cast, while Unity clones it.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Value is Component c && !(c is Transform))
					Remap(c, map);
			}
			clone.WakeTree();
			return map[original];
		}

		internal Object ShallowCopy()
		{
			return (Object)MemberwiseClone();
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go._activeSelf = source._activeSelf;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (var comp in source.components)
			{
				if (comp is Transform)
					continue;
				// Every field is copied, private and non-serialized ones too, while Unity's
				// Instantiate carries over only serialized fields.
				var copy = (Component)comp.ShallowCopy();
				copy.Attach(go);
				map[comp] = copy;
			}
			foreach (var child in source.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		private static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						f.SetValue(c, mapped);
					else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						var copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
								copy.SetValue(m, i);
						}
						f.SetValue(c, copy);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _prefab;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>First activation runs Awake then OnEnable; each later one OnEnable.</summary>
		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			if (!before && activeInHierarchy)
				WakeTree();
		}

		internal void WakeTree()
		{
			if (_prefab || Host.building || !activeInHierarchy)
				return;
			foreach (var c in components.ToArray())
			{
				if (c is MonoBehaviour b)
					b.Wake();
			}
			foreach (var child in transform.children.ToArray())
				child.gameObject.WakeTree();
		}

		public static GameObject Find(string name)
		{
			// Matches the exact name only; Unity also takes a path such as a parent and child name
			// joined by a slash.
			return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag just yields an empty array here, where Unity throws.
			return Host.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.Attach(this);
			if (c is MonoBehaviour b && activeInHierarchy && !_prefab && !Host.building)
				b.Wake();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
			{
				if (c is T t)
					return t;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
			{
				if (c is T t)
					list.Add(t);
			}
			return list.ToArray();
		}

		/// <summary>Self first, then active children, depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (var child in transform.children)
			{
				if (!child.gameObject.activeInHierarchy)
					continue;
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		/// <summary>Calls the named method, private too, on each behaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			// A method no behaviour has is skipped silently, while Unity's default RequireReceiver
			// option logs an error.
			foreach (var c in components.ToArray())
			{
				if (c is MonoBehaviour)
					Host.Send(c, methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }

		internal void Attach(GameObject go)
		{
			gameObject = go;
			_destroyed = false;
			if (this is MonoBehaviour b)
				b.ResetState();
			go.components.Add(this);
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return gameObject.GetComponent<Collider2D>(); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	/// <summary>
	/// Has no enabled flag, unlike Unity's Behaviour, so every behaviour on an active object is
	/// treated as enabled.
	/// </summary>
	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal void ResetState()
		{
			awoken = false;
			started = false;
		}

		/// <summary>Awake on the first activation, then OnEnable.</summary>
		internal void Wake()
		{
			if (_destroyed)
				return;
			if (!awoken)
			{
				awoken = true;
				Host.Send(this, "Awake");
			}
			if (gameObject.activeInHierarchy)
				Host.Send(this, "OnEnable");
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			Host.coroutines.Add(co);
			co.Step();
			return co;
		}
	}
}
