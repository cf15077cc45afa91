// Stand-in for the Unity engine: message dispatch by name (Awake, Start, Update, SendMessage...) and activation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// The methods of that name declared by the most derived type that declares one, any visibility.
		private static MethodInfo[] FindAll(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!Cache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				Cache[type] = byName;
			}
			MethodInfo[] methods;
			if (!byName.TryGetValue(name, out methods))
			{
				methods = new MethodInfo[0];
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					List<MethodInfo> found = new List<MethodInfo>();
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
						{
							found.Add(m);
						}
					}
					if (found.Count > 0)
					{
						methods = found.ToArray();
						break;
					}
				}
				byName[name] = methods;
			}
			return methods;
		}

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo[] all = FindAll(type, name);
			return all.Length > 0 ? all[0] : null;
		}

		// Calls the named method on a MonoBehaviour (the overload taking arg when there is one); returns whether it has one.
		internal static bool Call(Component c, string name, object arg = null)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.Destroyed)
			{
				return false;
			}
			MethodInfo[] all = FindAll(c.GetType(), name);
			if (all.Length == 0)
			{
				return false;
			}
			MethodInfo method = all[0];
			foreach (MethodInfo m in all)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (arg != null ? ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg) : ps.Length == 0)
				{
					method = m;
				}
			}
			object[] args = null;
			if (method.GetParameters().Length == 1)
			{
				Type pt = method.GetParameters()[0].ParameterType;
				args = new[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
			}
			try
			{
				IEnumerator routine = method.Invoke(c, args) as IEnumerator;
				if (routine != null)
				{
					mb.StartCoroutine(routine);
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		private static List<GameObject> Subtree(GameObject go, bool activeSelfOnly = false)
		{
			List<GameObject> all = new List<GameObject> { go };
			for (int i = 0; i < all.Count; i++)
			{
				foreach (Transform child in all[i].transform.Children)
				{
					if (!activeSelfOnly || child.gameObject.activeSelf)
					{
						all.Add(child.gameObject);
					}
				}
			}
			return all;
		}

		// Awake (once) then OnEnable for a component that is now active in the hierarchy.
		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.Destroyed || !c.gameObject.activeInHierarchy)
			{
				return;
			}
			if (!mb.Awoken)
			{
				mb.Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !c.Destroyed && c.gameObject.activeInHierarchy)
			{
				Call(mb, "OnEnable");
			}
		}

		// After activeSelf or the parent of go changed: OnEnable/Awake or OnDisable on what became (in)active.
		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			bool nowActive = go.activeInHierarchy;
			if (wasActive == nowActive)
			{
				return;
			}
			foreach (GameObject g in Subtree(go, true))
			{
				if (!nowActive)
				{
					Deactivate(g);
				}
				else if (g.activeInHierarchy)
				{
					foreach (Component c in g.Components.ToArray())
					{
						Activate(c);
					}
				}
			}
		}

		private static void Deactivate(GameObject g)
		{
			foreach (Component c in g.Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.Awoken && mb.enabled)
				{
					Call(mb, "OnDisable");
				}
			}
			Coroutines.Stop(co => ReferenceEquals(co.Owner.gameObject, g));
		}

		// Destroys a component or a GameObject with its children now: OnDisable, OnDestroy, then gone.
		internal static void DestroyNow(Object obj)
		{
			if (obj.Destroyed)
			{
				return;
			}
			Component comp = obj as Component;
			// Destroying a Transform quietly does nothing here, while Unity logs an error that a
			// Transform component can't be destroyed.
			if (comp is Transform)
			{
				return;
			}
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.Awoken)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy)
					{
						Call(mb, "OnDisable");
					}
					Call(mb, "OnDestroy");
				}
				Coroutines.Stop(co => ReferenceEquals(co.Owner, comp));
				Invokes.Cancel(comp, null);
				comp.gameObject.Components.Remove(comp);
				EngineHost.Components.Remove(comp);
				comp.Destroyed = true;
				return;
			}
			GameObject go = (GameObject)obj;
			List<GameObject> all = Subtree(go);
			if (go.activeInHierarchy)
			{
				foreach (GameObject g in Subtree(go, true))
				{
					Deactivate(g);
				}
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.Awoken)
					{
						Call(mb, "OnDestroy");
					}
				}
			}
			if (go.transform.parent != null)
			{
				go.transform.parent.Children.Remove(go.transform);
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.Components)
				{
					Coroutines.Stop(co => ReferenceEquals(co.Owner, c));
					Invokes.Cancel(c, null);
					EngineHost.Components.Remove(c);
					c.Destroyed = true;
				}
				EngineHost.Objects.Remove(g);
				g.Destroyed = true;
			}
		}
	}
}
