// Stand-in for UnityEngine.Time: game time advanced by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;

		internal static void Advance(float seconds)
		{
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			unscaledTime += seconds;
			// realtimeSinceStartup moves by the simulated step here, not by the wall clock as it
			// does in Unity.
			realtimeSinceStartup += seconds;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
