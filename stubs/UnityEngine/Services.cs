// Stand-in for UnityEngine's services: Application paths and platform, WWW file reads,
// JsonUtility, Debug logging, Resources.Load, the yield instructions, and the device/renderer
// calls (Handheld, ScreenCapture) that only report through Debug.Log.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11, LinuxPlayer = 13,
    }

    public static class Application
    {
        static string persistent;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        // Settable by the host; created on use.
        public static string persistentDataPath
        {
            get
            {
                string path = persistent ?? Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
            set => persistent = value;
        }

        public static RuntimePlatform platform { get; } = RuntimePlatform.LinuxPlayer;
    }

    // Reads the whole file at once, so it is done as soon as it is made.
    public class WWW
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception) { bytes = new byte[0]; }
        }

        public bool isDone => true;
        public byte[] bytes { get; }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj?.GetType() ?? typeof(object), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Debug
    {
        static void Write(string level, string message)
        {
            string line = "[" + level + "] " + (message ?? "Null").Replace("\r", "").Replace("\n", "\\n");
            Console.WriteLine(line);
            UnityHost.Logs.Add(line);
        }

        public static void Log(object message) => Write("Log", message?.ToString());
        public static void LogError(object message) => Write("Error", message?.ToString());
        public static void LogException(Exception exception) =>
            Write("Exception", exception.GetType().FullName + ": " + exception.Message);
    }

    public static class Resources
    {
        // What the host registered under the path, else a blank placeholder named after the path's
        // last segment (the same one each time for the same path).
        public static Object Load(string path) => UnityHost.LoadResource(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)UnityHost.LoadResource(path, typeof(T));
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly System.Collections.Generic.Stack<System.Collections.IEnumerator> stack =
            new System.Collections.Generic.Stack<System.Collections.IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float waitUntil;
        internal bool done;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) => Debug.Log("ScreenCapture.CaptureScreenshot: " + filename);
    }
}
