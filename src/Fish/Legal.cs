/*
 * Shows the privacy or protocol page in a web view attached to webView when the window opens, and
 * closes the window when the web view asks to close.
 */
using UnityEngine;

namespace Fish
{
    public class Legal : WindowBase
    {
        public GameObject webView;

        public string viewType;

        protected override void OnShown()
        {
            webView.SetActive(true);
            var wv = webView.AddComponent<UniWebView>();
            wv.OnShouldClose += view =>
            {
                webView = null;
                CloseWindow();
                return true;
            };
            wv.ReferenceRectTransform = webView.GetComponent<RectTransform>();
            wv.UpdateFrame();
            System.DateTime tempTime = System.DateTime.Now;
            // The current local time, formatted as yyyyMMddHHmmss, is sent as t, so the URL
            // changes from one second to the next.
            string date = tempTime.ToString("yyyyMMddHHmmss");
            if (viewType.Equals("privacy"))
            {
                wv.Load($"{Global.privacyUrl}?t={date}&{Framework4Unity.Instance.sdkInterface.GetDeleteAccountParams()}");
            }
            else
            {           
                wv.Load($"{Global.protocolUrl}?t={date}");
            }
            
            wv.Show();
        }
    }
}
