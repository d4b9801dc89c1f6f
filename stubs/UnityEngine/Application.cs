// Stands in for the Unity engine's Application, Screen, SystemLanguage and the Android plugin bridge.
using System;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }
    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// Unlike Unity, where systemLanguage, platform and version are read-only and isEditor and
        /// isPlaying report where the code runs, here they are settable or fixed defaults.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.ChineseSimplified;
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool runInBackground { get; set; }
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.example.game";
        public static string persistentDataPath => System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(PlayerPrefs.FilePath));
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
        public static void Quit() => Console.Out.WriteLine("Application.Quit");
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi => 440;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        /// <summary>
        /// Unlike Unity, no Java code is reached: calls only print, and the generic Call,
        /// CallStatic, Get and GetStatic return default.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) => this.className = className;
        void Note(string method) => Console.Out.WriteLine($"{GetType().Name} {className}.{method}");
        public void Call(string methodName, params object[] args) => Note(methodName);
        public T Call<T>(string methodName, params object[] args) { Note(methodName); return default; }
        public void CallStatic(string methodName, params object[] args) => Note(methodName);
        public T CallStatic<T>(string methodName, params object[] args) { Note(methodName); return default; }
        public T Get<T>(string fieldName) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void Set<T>(string fieldName, T val) { }
        public void SetStatic<T>(string fieldName, T val) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
