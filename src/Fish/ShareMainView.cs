/*
 * Share window that screenshots a marked screen area to a PNG and hands it to the SDK. SetData
 * stores the share text and loads the boss picture, OnShown starts the capture and draws the QR
 * code for the url, and the save button stays hidden until the file exists.
 */
using Fish;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ShareMainView : WindowBase
    {
        public GameObject btnSave;
        public Transform pLeftBottom;
        public Transform pRightTop;
        public Text fntChip;
        public Image detail;
        public Image QRCode;

        public int shareType;
        public string url;
        public string contents;
        public string title;
        public RawImage QRCodeImg;


        void Start()
        {
            btnSave.SetActive(false);
            fntChip.text = Utils.GetGainNumberString(ShareMgr.inst.gainChip);
        }

        public void OnBtnSave()
        {
            BI.Inst.ReportBi(120203);
            // Shares the file written by DoShotScreen; the save button is hidden until that file
            // is in place.
            Framework4Unity.Instance.sdkInterface.sharePic(this.shareType, this.title, this.contents,  Application.persistentDataPath + "/shotscreen.png");
        }

        protected override void OnShown()
        {
            StartCoroutine(DoShotScreen());
            this.GetComponent<ShareQRCode>().OnCreateQRCode(this.url);
        }

        public void SetData(int shareType, int bossId, string title, string contents, string url = "")
        {
            this.shareType = shareType;
            this.title = title;
            this.contents = contents;
            this.url = url;
            Sprite sprite = Asset.LoadSprite("atlas_share", "share_" + bossId);
            // If no sprite exists for the boss, the picture already set on detail stays.
            if (sprite != null)
            {
                detail.sprite = sprite;
            }
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }

        IEnumerator DoShotScreen()
        {
            // Reading pixels has to wait until the frame has finished rendering.
            yield return new WaitForEndOfFrame();
            Vector2 left = Position.UI2Screen(pLeftBottom.transform.localPosition);
            Vector2 right = Position.UI2Screen(pRightTop.transform.localPosition);
            // The capture rectangle spans the two marker objects: corners at (100, 200) and (740,
            // 1100) give a 640 by 900 image.
            int width = (int)(right.x - left.x);
            int height = (int)(right.y - left.y);
            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(left.x, left.y, width, height), 0, 0);
            tex.Apply();
            byte[] bytes = tex.EncodeToPNG();
            // The texture is destroyed once encoded; only the PNG bytes are kept.
            GameObject.Destroy(tex);
            File.WriteAllBytes(Application.persistentDataPath + "/shotscreen.png", bytes);
            btnSave.SetActive(true);
        }
    }
}
