// Stand-in for Unity (UnityEngine.Time): the clock of the frames that Engine runs.
namespace UnityEngine {

	public static class Time {

		internal static float s_deltaTime;
		internal static bool s_inFixedStep;

		public static float timeScale = 1f;

		// Scaled time since the start, as WaitForSeconds, Invoke and delayed Destroy count it.
		public static float time { get; internal set; }

		public static float realtimeSinceStartup { get; internal set; }

		// Inside FixedUpdate this is the fixed step.
		public static float deltaTime {
			get { return s_inFixedStep ? Engine.FrameTime : s_deltaTime; }
		}

		internal static void Reset() {
			s_deltaTime = 0;
			s_inFixedStep = false;
			timeScale = 1f;
			time = 0;
			realtimeSinceStartup = 0;
		}
	}
}
