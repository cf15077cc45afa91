// Stand-in for the Unity engine: Animator (plays nothing; it records the triggers and bools it is
// given, for a host to read) and RuntimeAnimatorController.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		/// <summary>Every trigger set, in order.</summary>
		public List<string> Triggers { get; } = new List<string>();
		/// <summary>The last value of each bool parameter set.</summary>
		public Dictionary<string, bool> Bools { get; } = new Dictionary<string, bool>();

		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetTrigger(string name)
		{
			Triggers.Add(name);
		}

		public void SetBool(string name, bool value)
		{
			Bools[name] = value;
		}
	}
}
