// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform) and its frame loop, with only what the game and the
// host call. It is not Unity: the host drives it one frame at a time through Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if(!a || !b)
				return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Clones the GameObject (with its children and a copy of each component) that original is
		/// or belongs to, then wakes the clone. Returns the clone's counterpart of original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject clone = source.CloneTree();
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake(clone.Behaviours());
			if(original is Component)
				return clone.GetComponent(original.GetType());
			return clone;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0F);
		}

		/// <summary>
		/// The object goes at the end of the frame in which t seconds of game time have passed.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if(obj)
				Engine.doomed.Add(new KeyValuePair<double, Object>(Time.now + t, obj));
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal string scene = SceneManager.building;
		bool _activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		/// <summary>
		/// Set by the host on a prefab asset: it and its children take no part in frames.
		/// </summary>
		public bool isPrefab;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		internal bool prefab
		{
			get { return isPrefab || (transform.parent && transform.parent.gameObject.prefab); }
		}

		public void SetActive(bool value)
		{
			_activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach(Component component in components)
				if(type.IsInstanceOfType(component) && component)
					return component;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if(!includeInactive && !activeInHierarchy)
				return;
			foreach(Component component in components)
				if(component is T && component)
					found.Add((T)(object)component);
			foreach(Transform child in transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		internal MonoBehaviour[] Behaviours()
		{
			return prefab ? new MonoBehaviour[0] : GetComponentsInChildren<MonoBehaviour>();
		}

		internal GameObject CloneTree()
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy._activeSelf = _activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach(Component component in components)
			{
				if(component == transform)
					continue;
				Component twin = component.Clone();
				twin.gameObject = copy;
				copy.components.Add(twin);
			}
			foreach(Transform child in transform.children)
				child.gameObject.CloneTree().transform.SetParent(copy.transform, false);
			return copy;
		}

		internal override void DestroyNow()
		{
			if(destroyed)
				return;
			destroyed = true;
			foreach(Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			foreach(Component component in components)
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if(behaviour != null && behaviour.awoken)
					Engine.Call(behaviour, "OnDestroy");
				component.destroyed = true;
			}
			transform.SetParent(null, false);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// Awake, Start, Update and OnDestroy are found by name and called by Engine, as Unity does.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}

	/// <summary>
	/// A parent moves its children; rotation and scale are each object's own.
	/// </summary>
	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return _parent ? _parent.position + localPosition : localPosition; }
			set { localPosition = _parent ? value - _parent.position : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if(!ReferenceEquals(_parent, null))
				_parent.children.Remove(this);
			_parent = newParent;
			if(newParent)
				newParent.children.Add(this);
			if(worldPositionStays)
				position = world;
		}

		public Transform Find(string childName)
		{
			foreach(Transform child in children)
				if(child.name == childName)
					return child;
			return null;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	/// <summary>
	/// The frame loop: the host calls Step once a frame.
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public Object owner;
			public IEnumerator body;
			public object wait;
			public double until;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<double, Object>> doomed = new List<KeyValuePair<double, Object>>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static int frame;

		/// <summary>
		/// One frame: time moves on, scene loads advance, new behaviours wake and start, every
		/// live behaviour updates, coroutines resume, due objects are destroyed, and the input of
		/// this frame is cleared.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			SceneManager.Tick();
			Wake(Live());
			foreach(MonoBehaviour behaviour in Live())
			{
				if(!behaviour.started && behaviour.enabled && behaviour)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach(MonoBehaviour behaviour in Live())
				if(behaviour.started && behaviour.enabled && behaviour)
					Call(behaviour, "Update");
			foreach(Routine routine in routines.ToArray())
			{
				if(!routine.owner)
					routines.Remove(routine);
				else if(Ready(routine) && !Advance(routine))
					routines.Remove(routine);
			}
			foreach(KeyValuePair<double, Object> due in doomed.ToArray())
			{
				if(due.Key <= Time.now + 1e-6)
				{
					doomed.Remove(due);
					due.Value.DestroyNow();
				}
			}
			Input.EndFrame();
		}

		/// <summary>
		/// Every GameObject in the scene, children included.
		/// </summary>
		public static GameObject[] All()
		{
			return objects.ToArray();
		}

		/// <summary>
		/// Destroys every object and forgets all running work, for a fresh scene.
		/// </summary>
		public static void Reset()
		{
			foreach(GameObject obj in All())
				obj.DestroyNow();
			routines.Clear();
			doomed.Clear();
			SceneManager.Reset();
			Input.SetMouseButton(0, false);
			Input.EndFrame();
			Time.now = 0;
			Application.hasQuit = false;
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach(GameObject obj in All())
				if(!obj.transform.parent)
					live.AddRange(obj.Behaviours());
			return live;
		}

		internal static void Wake(IEnumerable<MonoBehaviour> behaviours)
		{
			foreach(MonoBehaviour behaviour in behaviours)
			{
				if(!behaviour.awoken && behaviour)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			}
		}

		internal static void Call(MonoBehaviour behaviour, string message)
		{
			MethodInfo method;
			string key = behaviour.GetType().FullName + "." + message;
			if(!messages.TryGetValue(key, out method))
			{
				for(Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if(method == null)
				return;
			try
			{
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch(Exception e)
			{
				Debug.LogError(e);
			}
		}

		/// <summary>
		/// Runs the routine up to its first yield now, as Unity does, then once a frame while its
		/// owner lives.
		/// </summary>
		internal static Coroutine StartCoroutine(Object owner, IEnumerator body)
		{
			Routine routine = new Routine();
			routine.owner = owner;
			routine.body = body;
			if(Advance(routine))
				routines.Add(routine);
			return new Coroutine();
		}

		static bool Advance(Routine routine)
		{
			try
			{
				if(!routine.body.MoveNext())
					return false;
			}
			catch(Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			routine.wait = routine.body.Current;
			routine.frame = frame;
			if(routine.wait is WaitForSeconds)
				routine.until = Time.now + ((WaitForSeconds)routine.wait).seconds;
			return true;
		}

		static bool Ready(Routine routine)
		{
			if(routine.frame == frame)
				return false;
			if(routine.wait is WaitForSeconds)
				return Time.now >= routine.until - 1e-6;
			AsyncOperation operation = routine.wait as AsyncOperation;
			return operation == null || operation.isDone;
		}
	}
}
