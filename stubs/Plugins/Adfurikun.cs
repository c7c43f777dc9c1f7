// Stand-in for the Adfurikun ads SDK (AdfurikunUtility, AdfurikunBannerAd): nothing is fetched or
// drawn; it keeps the custom-size slots (numbered in the order added), the banners shown and the
// open wall or interstitial, prints what the user sees, and calls back the given GameObject by
// SendMessage when the user closes a full-screen ad.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdfurikunBannerAd
{
    public enum AndroidTransition { NONE }
}

public class AdfurikunUtility : MonoBehaviour
{
    public enum AdSize { BANNER_SQUARE_SIZE, BANNER_RECT_SIZE }

    private class Slot { public string Description; public bool Visible; }

    private readonly List<Slot> customAds = new List<Slot>();
    private readonly SortedSet<int> banners = new SortedSet<int>();
    private GameObject callbackTarget;
    private string closeMethod;
    private object closeArgument;

    public bool IsFullScreenOpen => closeMethod != null;

    public void addCustomSizeAd(string id, int x, int y, AdSize size, AdfurikunBannerAd.AndroidTransition transition, bool isLong)
    {
        customAds.Add(new Slot { Description = $"adfurikun custom {customAds.Count} {size} id={id} at ({x}, {y})" });
    }

    public void showCustomSizeAd(int index) => customAds[index].Visible = true;
    public void hideCustomSizeAd(int index) => customAds[index].Visible = false;
    public void showBannerAd(int index) => banners.Add(index);
    public void hideBannerAd(int index) => banners.Remove(index);

    public void showWallAd(GameObject target) => OpenFullScreen("adfurikun wall ad shown", target, "AdfurikunWallAdClose", null);

    public void showIntersAd(GameObject target, int index) =>
        OpenFullScreen("adfurikun interstitial ad shown", target, "AdfurikunIntersAdClose", index);

    private void OpenFullScreen(string line, GameObject target, string method, object argument)
    {
        callbackTarget = target;
        closeMethod = method;
        closeArgument = argument;
        EngineHost.Print(line);
    }

    // Host side.
    public IEnumerable<string> VisibleAds() =>
        banners.Select(b => "adfurikun banner " + b).Concat(customAds.Where(s => s.Visible).Select(s => s.Description)).ToList();

    public void CloseFullScreen()
    {
        string method = closeMethod;
        closeMethod = null;
        if (closeArgument == null) callbackTarget.SendMessage(method);
        else callbackTarget.SendMessage(method, closeArgument);
    }
}
