// Stand-in for the Unity engine's player loop (not Unity): the host's side of the engine stand-in.
// It holds the one scene, runs frames (Awake, Start, Update, coroutines, OnGUI, then the frame's
// destroys), records the immediate-mode GUI controls and takes the host's clicks and typing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameSeconds = 1f / 30f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();
		static List<(string Kind, string Text)> drawing = new List<(string, string)>();
		static int frame, pendingClick = -1, pendingType = -1;
		static string typedText;

		/// <summary>The controls drawn by OnGUI in the last frame, numbered by their index.</summary>
		public static List<(string Kind, string Text)> Controls { get; private set; } = new List<(string, string)>();

		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> LoadedLevels = new List<string>();
		public static readonly List<string> Gizmos = new List<string>();
		public static bool QuitRequested;

		/// <summary>Empties the scene and sets the clock, the GUI and the records back to the start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
			{
				MarkDestroyed(go);
			}
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			resources.Clear();
			Controls = new List<(string, string)>();
			pendingClick = pendingType = -1;
			OpenedUrls.Clear();
			LoadedLevels.Clear();
			Gizmos.Clear();
			QuitRequested = false;
			Time.time = 0;
			Time.timeScale = 1;
			frame = 0;
		}

		/// <summary>Registers an asset for Resources.Load; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void RegisterResource(string path, Object asset)
		{
			var go = asset as GameObject;
			if (go != null)
			{
				foreach (GameObject part in Tree(go))
				{
					part.inScene = false;
					objects.Remove(part);
				}
			}
			resources[path] = asset;
		}

		internal static Object FindResource(string path)
		{
			Object asset;
			return resources.TryGetValue(path, out asset) ? asset : null;
		}

		public static void Click(int control) { pendingClick = control; }

		public static void TypeText(int control, string text)
		{
			pendingType = control;
			typedText = text;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		/// <summary>Runs frames until this much game time has passed.</summary>
		public static void Seconds(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 0.0001f)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frame++;
			// Every frame lasts a fixed 1/30 second scaled by timeScale, unlike Unity, where
			// deltaTime is the measured frame time.
			Time.deltaTime = FrameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started).ToList())
			{
				behaviour.started = true;
				var routine = Call(behaviour, "Start") as IEnumerator;
				if (routine != null)
				{
					StartCoroutine(behaviour, routine);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
			{
				Call(behaviour, "Update");
			}
			foreach (Coroutine routine in routines.ToList())
			{
				if (!routine.done && routine.lastFrame != frame && (routine.waitFor == null || routine.waitFor.done) && Time.time >= routine.waitUntil - 0.0001f)
				{
					Advance(routine);
				}
			}
			routines.RemoveAll(r => r.done);

			drawing = new List<(string, string)>();
			foreach (MonoBehaviour behaviour in Behaviours().ToList())
			{
				// OnGUI runs once a frame here, while Unity calls it several times a frame, for
				// layout, repaint and each input event.
				Call(behaviour, "OnGUI");
			}
			Controls = drawing;
			pendingClick = pendingType = -1;

			foreach (Object obj in destroyQueue.ToList())
			{
				var go = obj as GameObject;
				if (go != null)
				{
					if (!ReferenceEquals(go.transform.parent, null))
					{
						go.transform.parent.children.Remove(go.transform);
					}
					MarkDestroyed(go);
				}
				else if (obj is Component)
				{
					((Component)obj).gameObject.components.Remove((Component)obj);
					obj.destroyed = true;
				}
			}
			destroyQueue.Clear();
		}

		/// <summary>The components of that type on the scene's active objects.</summary>
		public static List<T> FindAll<T>() { return Live().SelectMany(go => go.components.OfType<T>()).ToList(); }

		internal static IEnumerable<GameObject> Live() { return objects.Where(go => go.activeInHierarchy); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && !b.destroyed);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToList().SelectMany(child => Tree(child.gameObject)));
		}

		/// <summary>
		/// Destroying here calls no OnDisable or OnDestroy on the scripts, unlike Unity.
		/// </summary>
		static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject part in Tree(go))
			{
				part.destroyed = true;
				part.components.ForEach(c => c.destroyed = true);
				objects.Remove(part);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (Object.Alive(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (GameObject part in Tree(go).Where(p => p.active))
			{
				foreach (MonoBehaviour behaviour in part.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			}
		}

		/// <summary>Calls a script callback by name, private or not; an exception is logged and the frame goes on.</summary>
		static object Call(MonoBehaviour target, string name)
		{
			MethodInfo method;
			var key = (target.GetType(), name);
			if (!callbacks.TryGetValue(key, out method))
			{
				for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				callbacks[key] = method;
			}
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(target, null);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Coroutine { owner = owner };
			routine.stack.Push(body);
			routines.Add(routine);
			Advance(routine);
			return routine;
		}

		static void Advance(Coroutine routine)
		{
			routine.lastFrame = frame;
			routine.waitFor = null;
			while (routine.stack.Count > 0 && routine.owner.gameObject.activeInHierarchy)
			{
				IEnumerator top = routine.stack.Peek();
				try
				{
					if (!top.MoveNext())
					{
						routine.stack.Pop();
						continue;
					}
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					break;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					routine.stack.Push((IEnumerator)yielded);
					continue;
				}
				if (yielded is WaitForSeconds)
				{
					routine.waitUntil = Time.time + ((WaitForSeconds)yielded).seconds;
				}
				else if (yielded is Coroutine)
				{
					routine.waitFor = (Coroutine)yielded;
					if (routine.waitFor.done)
					{
						continue;
					}
				}
				return;
			}
			routine.done = true;
		}

		/// <summary>
		/// Copies a whole object tree with its components, pointing references inside the tree at the
		/// copies. As in Unity, public fields are copied and private state starts fresh.
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type type = pair.Key.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						if (!typeof(Delegate).IsAssignableFrom(field.FieldType))
						{
							field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
						}
					}
				}
			}
			AwakeTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { active = source.active };
			copy.transform.localPosition = source.transform.localPosition;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.Attach(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped))
			{
				return mapped;
			}
			var list = value as IList;
			if (list == null)
			{
				return value;
			}
			IList copy = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
			{
				if (copy.IsFixedSize)
				{
					copy[i] = Remap(list[i], map);
				}
				else
				{
					copy.Add(Remap(list[i], map));
				}
			}
			return copy;
		}

		/// <summary>Records a GUI control and says whether the host clicked it this frame.</summary>
		internal static bool Control(string kind, string text)
		{
			drawing.Add((kind, text));
			return pendingClick == drawing.Count - 1;
		}

		/// <summary>Records a text field and gives the text the host typed into it this frame.</summary>
		internal static string Field(string kind, string text)
		{
			drawing.Add((kind, text));
			return pendingType == drawing.Count - 1 ? typedText : text;
		}
	}
}
