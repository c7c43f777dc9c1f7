// Stand-in for Unity's Debug, inspector attributes, SystemInfo, Social and engine enums (the engine is not on this machine).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Spanish, Unknown }

    public enum RuntimePlatform { IPhonePlayer, Android }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in Android device";
    }

    // There is no sign-in service here: authentication always fails.
    public static class Social
    {
        public sealed class LocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(false);
        }
        public static readonly LocalUser localUser = new LocalUser();
    }
}
