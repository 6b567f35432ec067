// Stand-in for the Unity engine's scene objects (not Unity): a tree of GameObjects with components,
// run frame by frame by EngineHost. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string m_name;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool liveA = Alive(a), liveB = Alive(b);
			return liveA && liveB ? ReferenceEquals(a, b) : liveA == liveB;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return Alive(o); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original) { return EngineHost.Clone(original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original); }

		public static void Destroy(Object obj) { EngineHost.Destroy(obj); }

		public static Object FindObjectOfType(Type type)
		{
			return EngineHost.Live().SelectMany(go => go.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return inScene && !destroyed && active && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activating calls Awake on scripts not yet awoken but no OnEnable, and deactivating calls
		/// no OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
			{
				EngineHost.AwakeTree(this);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			EngineHost.AwakeTree(this);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !active)
			{
				return;
			}
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(found, includeInactive);
			}
		}

		/// <summary>
		/// A name with slashes is matched whole here, where Unity reads it as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return EngineHost.Live().FirstOrDefault(go => go.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() { return gameObject.components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	/// <summary>
	/// Position only: the world position is the parent's position plus the local one.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_parent;

		public Vector3 localPosition { get; set; }

		public Vector3 position
		{
			get { return ReferenceEquals(m_parent, null) ? localPosition : m_parent.position + localPosition; }
			set { localPosition = ReferenceEquals(m_parent, null) ? value : value - m_parent.position; }
		}

		public Transform parent { get { return m_parent; } set { SetParent(value); } }

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (!ReferenceEquals(m_parent, null))
			{
				m_parent.children.Remove(this);
			}
			m_parent = newParent;
			if (!ReferenceEquals(newParent, null))
			{
				newParent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = world;
			}
		}

		public Vector3 TransformPoint(Vector3 point) { return position + point; }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Here enabled is a plain field, and setting it calls no OnEnable or OnDisable as it does
		/// in Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal float waitUntil;
		internal Coroutine waitFor;
		internal int lastFrame;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here; Unity's attribute keeps them in its min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
