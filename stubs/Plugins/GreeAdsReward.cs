// Stand-in for the GREE Ads Reward SDK: keeps the app info and prints each action it would send.
using UnityEngine;

public static class GreeAdsReward
{
    private static string appId, appKey;
    private static bool reuseIdentifier;

    public static void setAppInfo(string id, string key, bool reuse)
    {
        appId = id;
        appKey = key;
        reuseIdentifier = reuse;
    }

    public static void sendAction(string campaignId, string action, string url) =>
        EngineHost.Print($"gree reward action: {action} (campaign {campaignId}, url {url})");
}
