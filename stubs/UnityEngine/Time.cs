// Stand-in for the Unity engine: Time (scaled frame time, fixed step).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float time { get; private set; }
		public static float timeScale { get; set; }

		internal static void Reset()
		{
			deltaTime = 0f;
			fixedDeltaTime = 0.02f;
			time = 0f;
			timeScale = 1f;
		}

		internal static void Advance(float frameDelta)
		{
			deltaTime = frameDelta * timeScale;
			time += deltaTime;
		}

		static Time()
		{
			Reset();
		}
	}
}
