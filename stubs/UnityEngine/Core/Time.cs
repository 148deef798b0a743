// Stand-in for the Unity engine (Time): not Unity's code. Time advances only with the stand-in's frame loop.
namespace UnityEngine
{
	public static partial class Time
	{
		static float s_time, s_unscaled;
		public static float time { get { return s_time; } }
		internal static float s_levelLoad;
		public static float realtimeSinceStartup { get { return s_unscaled; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			s_unscaled += dt;
			s_time += deltaTime;
		}

		internal static void Reset()
		{
			s_time = s_unscaled = s_levelLoad = 0f;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
