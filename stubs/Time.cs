// Stand-in for Unity (UnityEngine): Time, advanced by Engine.Step at a fixed frame step.
namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;
        internal static double timeD;   // scaled seconds since Engine.Reset

        // The frame step (Engine.FrameStep) times timeScale.
        public static float deltaTime { get; private set; } = Engine.FrameStep;

        public static float unscaledDeltaTime { get; private set; } = Engine.FrameStep;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static int frameCount { get; private set; }

        internal static void BeginFrame(int frame)
        {
            deltaTime = Engine.FrameStep * scale;
            unscaledDeltaTime = Engine.FrameStep;
            timeD += deltaTime;
            frameCount = frame;
        }

        internal static void Reset()
        {
            scale = 1f;
            timeD = 0;
            deltaTime = Engine.FrameStep;
            unscaledDeltaTime = Engine.FrameStep;
            frameCount = 0;
        }
    }
}
