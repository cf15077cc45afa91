// Stand-in for the Unity engine: coroutines, yield instructions and Invoke scheduling.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal string MethodName;
		internal bool Done;
		internal int YieldFrame;
		internal float ResumeAt;
		internal bool WaitsFixed;
		internal Coroutine Child;

		internal Coroutine()
		{
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
			Running.Add(co);
			Step(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			co.Child = null;
			co.WaitsFixed = false;
			co.ResumeAt = 0f;
			co.YieldFrame = EngineHost.FrameCount;
			bool more;
			try
			{
				more = co.Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.Done)
			{
				co.Done = true;
				Running.Remove(co);
				Coroutine parent = Running.Find(c => ReferenceEquals(c.Child, co));
				if (parent != null)
				{
					Step(parent);
				}
				return;
			}
			object current = co.Routine.Current;
			if (current is WaitForSeconds)
			{
				co.ResumeAt = Time.time + ((WaitForSeconds)current).Seconds;
			}
			else if (current is WaitForFixedUpdate)
			{
				co.WaitsFixed = true;
			}
			else if (current is Coroutine)
			{
				co.Child = (Coroutine)current;
			}
			else if (current is IEnumerator)
			{
				co.Child = Start(co.Owner, (IEnumerator)current, null);
			}
		}

		// Resumes coroutines waiting on a frame (fixedStep false) or on a fixed step (true).
		internal static void Resume(bool fixedStep)
		{
			foreach (Coroutine co in Running.ToArray())
			{
				if (co.Done || co.WaitsFixed != fixedStep)
				{
					continue;
				}
				if (!fixedStep)
				{
					bool ready = co.Child != null ? co.Child.Done : EngineHost.FrameCount > co.YieldFrame && Time.time >= co.ResumeAt;
					if (!ready)
					{
						continue;
					}
				}
				Step(co);
			}
		}

		internal static void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine co in Running.ToArray())
			{
				if (match(co))
				{
					for (Coroutine c = co; c != null; c = c.Child)
					{
						c.Done = true;
						Running.Remove(c);
					}
				}
			}
		}
	}

	internal static class Invokes
	{
		private class Entry
		{
			internal MonoBehaviour Owner;
			internal string Method;
			internal float At;
			internal float Rate;
		}

		private static readonly List<Entry> Pending = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string method, float delay, float rate)
		{
			Pending.Add(new Entry { Owner = owner, Method = method, At = Time.time + delay, Rate = rate });
		}

		internal static void Cancel(Component owner, string method)
		{
			Pending.RemoveAll(e => ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));
		}

		internal static void Clear()
		{
			Pending.Clear();
		}

		internal static void Run()
		{
			foreach (Entry e in Pending.ToArray())
			{
				while (Pending.Contains(e) && Time.time >= e.At)
				{
					if (e.Rate > 0f)
					{
						e.At += e.Rate;
					}
					else
					{
						Pending.Remove(e);
					}
					Lifecycle.Call(e.Owner, e.Method);
				}
			}
		}
	}
}
