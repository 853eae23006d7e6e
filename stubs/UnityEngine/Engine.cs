// Part of the engine stand-in (stubs/UnityEngine): the scene and its frames. No Unity runs here; this
// plays the engine's part for the host (the example and the tests), with no renderer, sound device
// or physics engine behind it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in. The host says how a level is built (builder), loads the first
	/// one, sets each frame's Input, runs frames and quits. A scene is the list of live GameObjects;
	/// a prefab is a GameObject tree taken out of it.
	/// </summary>
	public static class Engine
	{
		public static Action<string> builder;
		public static string level;
		/// <summary>Frames run since the level was built.</summary>
		public static int frames;
		/// <summary>The keyboard that TouchScreenKeyboard.Open opened last.</summary>
		public static TouchScreenKeyboard keyboard;

		internal static List<GameObject> m_objects = new List<GameObject>();
		internal static string m_nextLevel;
		const float gravity = -9.81f;
		static List<MonoBehaviour> m_behaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> m_toAwake = new List<MonoBehaviour>();
		static int m_building;
		static float m_time;
		static List<(float due, Object target, Action run)> m_timers = new List<(float, Object, Action)>();
		static HashSet<(Collider, Collider)> m_touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Destroys the scene and has the host build the named level; Awake runs once all of it is
		/// built, as when a scene file is loaded.
		/// </summary>
		public static void Load(string name)
		{
			foreach (GameObject go in m_objects.ToArray())
			{
				Destroy(go);
			}
			m_timers.Clear();
			m_touching.Clear();
			keyboard = null;
			m_nextLevel = null;
			level = name;
			frames = 0;
			m_building++;
			builder(name);
			m_building--;
			AwakeAll();
		}

		public static GameObject Prefab(GameObject root)
		{
			root.m_inScene = false;
			m_objects.Remove(root);
			m_behaviours.RemoveAll(b => b.gameObject == root);
			foreach (Transform child in root.transform.m_children)
			{
				Prefab(child.gameObject);
			}
			return root;
		}

		/// <summary>
		/// Start for each component not started yet, then Update, in creation order, on active objects;
		/// then due Invokes and delayed destroys, movement and triggers. A level that a script asked
		/// for is loaded when the frame ends.
		/// </summary>
		public static void Frame()
		{
			MonoBehaviour[] list = m_behaviours.ToArray();
			foreach (MonoBehaviour b in list)
			{
				if (Live(b) && !b.m_started)
				{
					b.m_started = true;
					Call(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in list)
			{
				if (Live(b) && b.m_started)
				{
					Call(b, "Update", null);
				}
			}

			m_time += Time.deltaTime;
			var due = m_timers.FindAll(t => t.due <= m_time);
			m_timers.RemoveAll(t => t.due <= m_time);
			foreach (var timer in due)
			{
				if (!timer.target.m_destroyed)
				{
					timer.run();
				}
			}

			Move();
			Input.Clear();
			frames++;
			if (m_nextLevel != null)
			{
				Load(m_nextLevel);
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in m_behaviours.ToArray())
			{
				Call(b, "OnApplicationQuit", null);
			}
		}

		/// <summary>
		/// Moves each non-kinematic Rigidbody, then sends OnTriggerEnter to both objects when its
		/// collider starts to overlap another one and either of the two is a trigger.
		/// </summary>
		static void Move()
		{
			Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
			foreach (Rigidbody body in bodies)
			{
				if (!body.isKinematic)
				{
					if (body.useGravity)
					{
						body.velocity.y += gravity * Time.deltaTime;
					}
					body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
				}
			}

			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			foreach (Rigidbody body in bodies)
			{
				Collider own = body.GetComponent<Collider>();
				foreach (Collider other in colliders)
				{
					if (own != null && other.gameObject != body.gameObject && (own.isTrigger || other.isTrigger)
						&& Overlap(own.transform.position, own.transform.localScale, other.transform.position, other.transform.localScale))
					{
						touching.Add((own, other));
						if (!m_touching.Contains((own, other)))
						{
							Send(body.gameObject, "OnTriggerEnter", other);
							Send(other.gameObject, "OnTriggerEnter", own);
						}
					}
				}
			}
			m_touching = touching;
		}

		/// <summary>
		/// Whether two boxes, each a centre and a size, overlap in x and y.
		/// </summary>
		internal static bool Overlap(Vector3 a, Vector3 sizeA, Vector3 b, Vector3 sizeB)
		{
			return Math.Abs(a.x - b.x) * 2 < Math.Abs(sizeA.x) + Math.Abs(sizeB.x)
				&& Math.Abs(a.y - b.y) * 2 < Math.Abs(sizeA.y) + Math.Abs(sizeB.y);
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.m_destroyed && b.gameObject.activeInHierarchy;
		}

		internal static void Register(MonoBehaviour b)
		{
			m_behaviours.Add(b);
			m_toAwake.Add(b);
			if (m_building == 0)
			{
				AwakeAll();
			}
		}

		static void AwakeAll()
		{
			MonoBehaviour[] list = m_toAwake.ToArray();
			m_toAwake.Clear();
			foreach (MonoBehaviour b in list)
			{
				if (b.gameObject.m_inScene && !b.m_destroyed)
				{
					Call(b, "Awake", null);
				}
			}
		}

		/// <summary>
		/// Clones the tree with its components' public field values; a value that points into the
		/// tree points to the clone's own part.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			m_building++;
			GameObject clone = Copy(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						object value = f.GetValue(pair.Key);
						f.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
					}
				}
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			m_building--;
			AwakeAll();
			return clone;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.m_active = original.m_active;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			map[original] = go;
			foreach (Component c in original.m_components)
			{
				map[c] = c is Transform ? go.transform : go.Add(c.GetType());
			}
			foreach (Transform child in original.transform.m_children)
			{
				Copy(child.gameObject, go.transform, map);
			}
			return go;
		}

		/// <summary>
		/// Destroys the object with its children, calling OnDisable on their components.
		/// </summary>
		internal static void Destroy(GameObject go)
		{
			if (go.m_destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				Destroy(child.gameObject);
			}
			go.m_destroyed = true;
			foreach (Component c in go.m_components)
			{
				if (go.m_inScene)
				{
					Call(c, "OnDisable", null);
				}
				c.m_destroyed = true;
			}
			m_objects.Remove(go);
			m_behaviours.RemoveAll(b => b.gameObject == go);
			go.transform.parent = null;
		}

		internal static void After(float delay, Object target, Action run)
		{
			m_timers.Add((m_time + delay, target, run));
		}

		internal static void Send(GameObject go, string method, object arg)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				Call(c, method, arg);
			}
		}

		/// <summary>
		/// Calls a script's message method, public or not, if it has one. As in the engine, an
		/// exception in a script is printed and the frame goes on.
		/// </summary>
		internal static void Call(Component c, string method, object arg)
		{
			if (!(c is MonoBehaviour))
			{
				return;
			}
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}
	}
}
