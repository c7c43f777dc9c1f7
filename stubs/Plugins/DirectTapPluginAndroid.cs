// Stand-in for the DirectTap ads SDK's Android plugin: nothing is fetched or drawn; it keeps
// whether its full-screen ad is open and raises onDismiss(cause) when the user leaves it.
using UnityEngine;

public class DirectTapPluginAndroid
{
    public static event System.Action<int> onDismiss;

    public static bool IsFullScreenOpen { get; private set; }

    public class Starter
    {
        public Starter(string appCode) { }
        public Starter SetFullScreenOrientation(int orientation) => this;
        public void Start() { }
    }

    public class FullScreen
    {
        public FullScreen SetUseListener(bool useListener) => this;

        public void Show()
        {
            IsFullScreenOpen = true;
            EngineHost.Print("directtap full-screen ad shown");
        }
    }

    // Host side. Causes: 0 back, 1 close, 2 finish, 3 outside, 4 open url, 5 download.
    public static void Leave(int cause)
    {
        IsFullScreenOpen = false;
        onDismiss?.Invoke(cause);
    }

    public static void Reset()
    {
        IsFullScreenOpen = false;
        onDismiss = null;
    }
}
