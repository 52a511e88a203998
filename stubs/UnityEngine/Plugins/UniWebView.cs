// Stand-in for the UniWebView plug-in (an in-app web view): keeps the page URL and whether it is shown; draws nothing.
using UnityEngine;

public class UniWebView : MonoBehaviour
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

    // The frame follows ReferenceRectTransform; nothing is drawn here.
    public void UpdateFrame() { }

    // What the device's back key does: the page may veto closing.
    internal void BackKey()
    {
        if (OnShouldClose == null || OnShouldClose(this)) { Shown = false; Destroy(this); }
    }
}
