// Stands in for the Unity engine's Time (scaled and unscaled clocks driven by EngineLoop).
namespace UnityEngine
{
    public static class Time
    {
        internal static double t, ut, fixedT, levelT;
        internal static float dt, udt;
        internal static bool inFixed;
        internal static int frames;
        static float scale = 1;

        public static float deltaTime => inFixed ? fixedDeltaTime : dt;
        public static float unscaledDeltaTime => udt;
        /// <summary>
        /// Unity averages recent frames here; this stub simply returns deltaTime.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        internal static double Now => inFixed ? fixedT : t;
        public static float time => (float)Now;
        public static float fixedTime => (float)fixedT;
        public static float unscaledTime => (float)ut;
        /// <summary>
        /// Counts only the frame time that Advance adds, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)ut;
        public static float timeSinceLevelLoad => (float)(t - levelT);
        public static int frameCount => frames;
        public static float timeScale
        {
            get => scale;
            set { if (value < 0) Debug.LogError("Time.timeScale is out of range"); else scale = value; }
        }

        internal static void Advance(float frame)
        {
            udt = frame; dt = frame * scale; ut += udt; t += dt; frames++;
        }
        internal static bool NextFixed()
        {
            if (fixedT + fixedDeltaTime > t + 1e-6) return false;
            fixedT += fixedDeltaTime;
            return true;
        }
        internal static void Reset() { t = ut = fixedT = levelT = 0; dt = udt = 0; frames = 0; scale = 1; fixedDeltaTime = 0.02f; inFixed = false; }
    }
}
