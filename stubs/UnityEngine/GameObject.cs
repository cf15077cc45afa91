// Stand-in for the Unity engine: GameObject (components, activation, tags, SendMessage).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();
		internal bool KeptOnLoad;
		private bool _activeSelf = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			Transform t = new Transform();
			t.Attach(this);
			Components.Add(t);
			EngineHost.Objects.Add(this);
		}

		public string tag { get; set; }

		public Transform transform
		{
			get { return (Transform)Components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return _activeSelf && !Destroyed && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			Lifecycle.HierarchyChanged(this, wasActive);
		}

		/// <summary>
		/// Unlike Unity, which reads a name containing '/' as a path through the hierarchy, this
		/// stub compares the whole string with each object's name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.Objects)
			{
				if (go && go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (required != null && GetComponent(required) == null)
					{
						AddComponent(required);
					}
				}
			}
			bool rect = typeof(RectTransform).IsAssignableFrom(componentType) || typeof(UIBehaviour).IsAssignableFrom(componentType);
			if (rect && !(transform is RectTransform))
			{
				transform.ReplaceWith(new RectTransform());
			}
			// Adding a Transform gives back the existing one here, whereas Unity refuses a second
			// Transform and returns null.
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.Attach(this);
			Components.Add(c);
			EngineHost.Components.Add(c);
			if (activeInHierarchy)
			{
				Lifecycle.Activate(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			Collect(found, false, false);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, true, includeInactive);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
				{
					continue;
				}
				object c = t.gameObject.GetComponent(typeof(T));
				if (c != null)
				{
					return (T)c;
				}
			}
			return default(T);
		}

		private void Collect<T>(List<T> found, bool children, bool includeInactive)
		{
			if (children && !includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in Components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			if (children)
			{
				foreach (Transform child in transform.Children)
				{
					child.gameObject.Collect(found, true, includeInactive);
				}
			}
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in activeInHierarchy ? Components.ToArray() : new Component[0])
			{
				received |= Lifecycle.Call(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
