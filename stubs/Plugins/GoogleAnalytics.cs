// Stand-in for the Google Analytics plugin (CGoogleAnalytics and its tracker): nothing is sent;
// each hit is printed.
using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour
{
    public GoogleAnalyticsTracker analytics = new GoogleAnalyticsTracker();
}

public class GoogleAnalyticsTracker
{
    public void TrackSession(bool start) => EngineHost.Print("analytics: session " + (start ? "start" : "end"));
    public void TrackAppview(string view) => EngineHost.Print("analytics: appview " + view);

    public void TrackEvent(string category, string label, string action, int value) =>
        EngineHost.Print($"analytics: event {category} / {label} / {action} / {value}");
}
