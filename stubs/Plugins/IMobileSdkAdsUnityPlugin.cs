// Stand-in for the i-mobile ads SDK's Unity plugin (IMobileSdkAdsUnityPlugin, IMobileIconParams):
// nothing is fetched or drawn; it keeps which spots are started, which inline views exist and are
// visible and which full-screen ad is open, and prints the full-screen ad the user sees (only a
// started spot has one to show).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IMobileIconParams
{
    public int iconNumber;
    public bool iconTitleEnable = true;
    public string iconTitleFontColor;
    public bool iconTitleShadowEnable = true;
}

public static class IMobileSdkAdsUnityPlugin
{
    public enum AdType { ICON, BANNER, MEDIUM_RECTANGLE }
    public enum AdAlignPosition { CENTER }
    public enum AdValignPosition { TOP, CENTER, BOTTOM, TOP_AND_BOTTOM, AD_SERVER_SETTING_OR_CENTER }
    public enum ImobileSdkAdsAdOrientation { PORTRAIT }

    private class View { public string Description; public bool Visible; }

    private static readonly SortedDictionary<int, View> views = new SortedDictionary<int, View>();
    private static readonly HashSet<string> started = new HashSet<string>();
    private static int lastId;

    public static string OpenFullScreen { get; private set; }

    public static void registerInline(string pid, string mid, string sid) { }
    public static void registerFullScreen(string pid, string mid, string sid) { }
    public static void start(string sid) => started.Add(sid);
    public static void setAdOrientation(ImobileSdkAdsAdOrientation orientation) { }

    public static int show(string sid, AdType type, AdAlignPosition align, AdValignPosition valign, IMobileIconParams iconParams)
        => AddView(sid, type, align, valign);

    public static int show(string sid, AdType type, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust)
        => AddView(sid, type, align, valign);

    private static int AddView(string sid, AdType type, AdAlignPosition align, AdValignPosition valign)
    {
        views[++lastId] = new View { Description = $"i-mobile {type} sid={sid} ({align}, {valign})", Visible = true };
        return lastId;
    }

    public static void show(string sid)
    {
        if (!started.Contains(sid)) return;
        OpenFullScreen = sid;
        EngineHost.Print("i-mobile full-screen ad: " + sid);
    }

    public static void setVisibility(int id, bool visible) => views[id].Visible = visible;

    // Host side.
    public static IEnumerable<string> VisibleAds() => views.Values.Where(v => v.Visible).Select(v => v.Description).ToList();
    public static void CloseFullScreen() => OpenFullScreen = null;
    public static void Reset() { views.Clear(); started.Clear(); lastId = 0; OpenFullScreen = null; }
}
