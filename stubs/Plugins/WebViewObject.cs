// Stand-in for the unity-webview plugin's WebViewObject: renders nothing; keeps the url, margins
// and visibility for the host to show.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private System.Action<string> callback;
    private int left, top, right, bottom;

    public string Url { get; private set; }
    public string Margins => $"{left},{top},{right},{bottom}";
    public bool Visible { get; private set; }

    public void Init(System.Action<string> cb) => callback = cb;
    public void LoadURL(string url) => Url = url;
    public void SetVisibility(bool visible) => Visible = visible;

    public void SetMargins(int l, int t, int r, int b)
    {
        left = l; top = t; right = r; bottom = b;
    }
}
