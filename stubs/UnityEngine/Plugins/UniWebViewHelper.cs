// Stand-in for the UniWebView plug-in's helper: URL of a file under StreamingAssets.
public static class UniWebViewHelper
{
    public static string StreamingAssetURLForPath(string path) =>
        new System.Uri(System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath, path)).AbsoluteUri;
}
