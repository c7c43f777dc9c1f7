// Stand-in for Unity's Application, Time, Input and Screen (the engine is not on this machine):
// what the device reports, as EngineHost sets it.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevelAdditive(string name) => EngineHost.LoadScene(name);
        public static void OpenURL(string url) => EngineHost.Print("open url: " + url); // no browser here
        public static void Quit() => EngineHost.QuitRequested = true;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static SystemLanguage systemLanguage => EngineHost.SystemLanguage;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, unlike Unity, where it is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time => (float)EngineHost.Now;
    }

    public static class Input
    {
        public static Vector3 mousePosition => EngineHost.mousePosition;
        public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && EngineHost.mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && EngineHost.mouseUp;
        public static bool GetKey(KeyCode key) => EngineHost.keys.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static float dpi { get; internal set; } = 480f;
    }
}
