// Stand-in for UnityEngine.Time and UnityEngine.Input: the clock advanced by UnityHost.Step and
// the touch, mouse, axis and key state the host sets through UnityHost.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            // realtimeSinceStartup grows by the stepped dt here, not by wall-clock time as in
            // Unity.
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Clear()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        F9 = 290,
    }

    public static class Input
    {
        internal static Touch[] touchState = new Touch[0];
        internal static Vector3 mousePos;
        internal static HashSet<int> held = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();

        public static int touchCount => touchState.Length;
        public static Touch[] touches => (Touch[])touchState.Clone();
        public static Touch GetTouch(int index) => touchState[index];

        public static Vector3 mousePosition => mousePos;
        public static bool GetMouseButton(int button) => held.Contains(button);

        /// <summary>
        /// An axis that was never set reads as 0 here, whereas Unity throws an ArgumentException
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        public static bool GetKeyDown(KeyCode key) => keysThisFrame.Contains(key);

        internal static void BeginFrame()
        {
            keysThisFrame = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            touchState = new Touch[0];
            mousePos = Vector3.zero;
            held = new HashSet<int>();
            axes.Clear();
            pendingKeys = new HashSet<KeyCode>();
            keysThisFrame = new HashSet<KeyCode>();
        }
    }
}
