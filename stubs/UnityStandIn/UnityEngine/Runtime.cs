// Stand-in for UnityEngine's runtime services (Unity is not here): Time (simulated by Engine.Frame), yield
// instructions, Application, Screen, Input, Debug, the attributes and enums the game names, and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; } = 0.05f;
        public static float unscaledDeltaTime { get; internal set; } = 0.05f;
        public static float time => (float)Engine.s_Time;
        public static float realtimeSinceStartup => (float)Engine.s_RealTime;
        public static float timeSinceLevelLoad => (float)(Engine.s_Time - Engine.s_LevelLoadTime);
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Engine.s_RealTime + time; }
        public override bool keepWaiting => Engine.s_RealTime < m_Until - 1e-6;
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Name;
        internal object m_Wait;
        internal double m_ResumeAt;
        internal int m_Frame;
        internal bool m_Done;
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public enum RuntimePlatform { Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    // Unity's numbers: the game saves them (language_idx).
    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
        Portuguese = 28, Russian = 30, Spanish = 34, Thai = 36, Turkish = 37, Vietnamese = 39, ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static NetworkReachability internetReachability { get; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Always English here, while Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get; } = SystemLanguage.English;
        public static RuntimePlatform platform { get; } = RuntimePlatform.Android;
        public static string LastOpenedUrl;   // stand-in only: the last OpenURL
        /// <summary>
        /// Only records and logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { LastOpenedUrl = url; Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only logs; Unity closes the application.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 until SetResolution, unlike Unity, which reports the actual screen
        /// size.
        /// </summary>
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum KeyCode { Escape = 27 }
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        public static void PressKey(KeyCode key) => s_Pressed.Add(key);   // stand-in only: down during the next frame
        public static bool GetKeyDown(KeyCode key) => s_Pressed.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public struct LayerMask
    {
        static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name)
        {
            // An unknown name is added and gets a new index here, unlike Unity, which returns -1
            // for a layer name that is not defined.
            if (!s_Names.Contains(name)) s_Names.Add(name);
            return s_Names.IndexOf(name);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName, null);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }
    }
}
