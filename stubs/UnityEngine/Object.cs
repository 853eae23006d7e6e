// Part of the engine stand-in (stubs/UnityEngine): a plain replacement for the few Unity 4 types the
// scripts call. Object, Component, MonoBehaviour and GameObject: the scene's objects and their parts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.m_destroyed;
		}

		/// <summary>
		/// Only a GameObject can be cloned here. Unity's Instantiate also accepts a component and
		/// clones its object, but this cast throws for anything that is not a GameObject.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone((GameObject)original, position, rotation);
		}

		public static void DestroyObject(Object obj)
		{
			Engine.Destroy((GameObject)obj);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Engine.After(t, obj, () => Engine.Destroy((GameObject)obj));
		}

		/// <summary>
		/// Every component of type T on an active object of the scene, in creation order.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.m_objects)
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.m_components)
					{
						if (c is T t)
						{
							found.Add(t);
						}
					}
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_started;

		public void Invoke(string methodName, float time)
		{
			Engine.After(time, this, () => Engine.Call(this, methodName, null));
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool m_active = true;
		internal bool m_inScene = true;
		internal List<Component> m_components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Engine.m_objects.Add(this);
		}

		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeInHierarchy
		{
			get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here. Unity also runs OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			m_active = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in m_components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Awake runs at once, or, while a scene or a clone is being built, once all of it is there.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)Add(typeof(T));
		}

		internal Component Add(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour b)
			{
				Engine.Register(b);
			}
			return c;
		}

		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, null);
		}

		/// <summary>
		/// Only an exact name matches here. Unity's Find also accepts a path separated by slashes.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.m_objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.m_objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.m_objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
