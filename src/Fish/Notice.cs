/*
 * A window that shows the hall notice page in a UniWebView added to the webView object when the
 * window is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
    public class Notice : WindowBase
    {
        public GameObject webView;

        protected override void OnShown()
        {
            UniWebView view = webView.AddComponent<UniWebView>();
            // Runs when the user dismisses the page, for example with the device back key. It
            // drops the webView reference, closes the window, and returns true to allow the close.
            view.OnShouldClose += (UniWebView) => {
                // one may close the view by pressing the device BACK key or back button on browser
                webView = null;
                CloseWindow();
                return true;
            };

            
            webView.SetActive(true);
            view.ReferenceRectTransform = webView.GetComponent<RectTransform>();
            view.UpdateFrame();

            string url = Hall.notice_url;
            // A notice_url without an "http" prefix is treated as a path under StreamingAssets.
            // Remote URLs get "?t=" plus a yyyyMMddHHmmss timestamp, so each opening requests a
            // distinct URL.
            if (!url.StartsWith("http"))
            {
                url = UniWebViewHelper.StreamingAssetURLForPath(url);
            }
            else
            {
                string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                url += "?t=" + timestamp;
            }
            

            view.Load(url);
            view.Show();
        }

        public void OnBtnClose()
        {
            // Unlike the back-key path above, the close button calls
            // LobbyPopNotice.inst.ShowNotice before closing.
            LobbyPopNotice.inst.ShowNotice();
            CloseWindow();
        }
    }
}
