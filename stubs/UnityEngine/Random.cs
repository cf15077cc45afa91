// Stand-in for the Unity engine: Random, drawn from a System.Random that InitState reseeds.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _rng = new System.Random();

		public static void InitState(int seed)
		{
			_rng = new System.Random(seed);
		}

		/// <summary>A float between 0 and 1, both included.</summary>
		public static float value
		{
			get { return (float)(_rng.Next(0, 16777217) / 16777216.0); }
		}

		/// <summary>A float between min and max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An int from min included to max excluded; min when max is not above it.</summary>
		public static int Range(int min, int max)
		{
			return max > min ? _rng.Next(min, max) : min;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
		}
	}
}
