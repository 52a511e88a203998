// Stand-in for the UniWebView plug-in (an in-app web view): keeps the page URL and whether it is shown (the screen
// dump shows the URL); draws nothing
// (OnShouldClose is never raised: there is no back key).
using UnityEngine;

public class UniWebView : MonoBehaviour, IDumpable
{
    public delegate bool ShouldCloseDelegate(UniWebView webView);
    public event ShouldCloseDelegate OnShouldClose;

    public RectTransform ReferenceRectTransform { get; set; }
    public string Url { get; private set; }
    public bool Shown { get; private set; }

    public void Load(string url)
    {
        Url = url;
        Debug.Log("UniWebView: load " + url);
    }

    public void Show() => Shown = true;

    public string Dump() => Shown ? "WebView " + Url : null;

    // The frame follows ReferenceRectTransform; nothing is drawn here.
    public void UpdateFrame() { }
}
