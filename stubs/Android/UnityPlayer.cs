// Stand-in for the Android device's Java side (UnityPlayer.currentActivity, its window manager and display),
// reached from C# through the AndroidJavaClass/AndroidJavaObject stand-in.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace android.app
{
    public class Activity
    {
        readonly android.view.WindowManager windowManager = new android.view.WindowManager();
        public android.view.WindowManager getWindowManager() => windowManager;
    }
}

namespace android.view
{
    public class WindowManager
    {
        readonly Display display = new Display();
        public Display getDefaultDisplay() => display;
    }

    public class Display
    {
        // The device's density is its dpi over Android's baseline 160 dpi.
        public void getMetrics(android.util.DisplayMetrics outMetrics) => outMetrics.density = UnityEngine.Screen.dpi / 160f;
    }
}
