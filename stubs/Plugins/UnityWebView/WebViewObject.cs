// Stand-in for gree/unity-webview's WebViewObject: keeps its settings, prints the URL it is asked to show and reports the page as started and loaded.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string msg);

    Callback onJS, onError, onHttpError, onLoaded, onStarted, onHooked;
    public string Url { get; private set; }
    public bool Visibility { get; private set; }
    public int MarginLeft { get; private set; }
    public int MarginTop { get; private set; }
    public int MarginRight { get; private set; }
    public int MarginBottom { get; private set; }

    public void Init(Callback cb = null, bool transparent = false, string ua = "", Callback err = null, Callback httpErr = null, Callback ld = null,
        bool enableWKWebView = false, Callback started = null, Callback hooked = null)
    {
        onJS = cb; onError = err; onHttpError = httpErr; onLoaded = ld; onStarted = started; onHooked = hooked;
    }

    /// <summary>
    /// Started and loaded callbacks fire at once inside this call, whereas the real web view
    /// reports them later as the page loads.
    /// </summary>
    public void LoadURL(string url)
    {
        Url = url;
        Debug.Log("[WebView] " + (Visibility ? "shows " : "loads ") + url);
        onStarted?.Invoke(url);
        onLoaded?.Invoke(url);
    }

    public void SetMargins(int left, int top, int right, int bottom, bool relative = false)
    {
        MarginLeft = left; MarginTop = top; MarginRight = right; MarginBottom = bottom;
    }

    public void SetVisibility(bool v) => Visibility = v;
    public bool GetVisibility() => Visibility;
}
