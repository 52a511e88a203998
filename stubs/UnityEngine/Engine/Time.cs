// Stand-in for Unity's Time: a frame clock advanced by EngineLoop.Step; only the members src calls.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static void Advance(float dt) { frameCount++; deltaTime = dt; time += dt; }
    }
}
