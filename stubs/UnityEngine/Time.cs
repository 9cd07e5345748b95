// Stand-in for the Unity engine: Time, following the simulated clock of Engine.Frame (never the wall clock).
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_time, s_unscaledTime, s_realtime, s_deltaTime, s_unscaledDelta, s_smoothDelta;
        internal static float s_fixedTime, s_fixedAccum;
        internal static bool s_inFixed;
        static float s_timeScale = 1f;
        static int s_frameCount;

        public static float time { get { return s_inFixed ? s_fixedTime : s_time; } }
        public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
        public static float unscaledTime { get { return s_unscaledTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDelta; } }
        public static float smoothDeltaTime { get { return s_smoothDelta; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }
        public static int frameCount { get { return s_frameCount; } }
        public static float realtimeSinceStartup { get { return s_realtime; } }

        internal static void Advance(float dt)
        {
            if (dt < 0f) dt = 0f;
            s_frameCount++;
            s_unscaledDelta = dt;
            s_unscaledTime += dt;
            s_realtime += dt;
            s_deltaTime = dt * s_timeScale;
            s_time += s_deltaTime;
            s_fixedAccum += s_deltaTime;
            s_smoothDelta = s_frameCount == 1 ? s_deltaTime : s_smoothDelta + (s_deltaTime - s_smoothDelta) * 0.2f;
        }

        internal static void Reset()
        {
            s_time = s_unscaledTime = s_realtime = s_deltaTime = s_unscaledDelta = s_smoothDelta = 0f;
            s_fixedTime = s_fixedAccum = 0f;
            s_inFixed = false;
            s_timeScale = 1f;
            s_frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
