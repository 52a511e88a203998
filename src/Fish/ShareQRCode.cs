/*
 * Draws a QR code for a string into a RawImage. Start creates a 256 by 256 texture, and
 * OnCreateQRCode encodes the string with ZXing at that size, copies the pixels in and shows it at
 * 120 by 120.
 */
using UnityEngine;
using UnityEngine.UI;
using ZXing;
using ZXing.QrCode;

namespace Fish
{
    public class ShareQRCode : MonoBehaviour
    {
        public string QrCodeStr;
        public RawImage image;
        private Texture2D encoded;
        void Start()
        {
            // OnCreateQRCode writes into this texture, so it needs Start to have run first.
            this.encoded = new Texture2D(256, 256);
        }

        private static Color32[] Encode(string textForEncoding, int width, int height)
        {
            var writer = new BarcodeWriterPixelData
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions
                {
                    Height = height,
                    Width = width
                }
            };
            byte[] px = writer.Write(textForEncoding).Pixels; // BGRA
            // Four bytes per pixel: a 256 by 256 code yields 262144 bytes and 65536 colours,
            // matching the texture's pixel count.
            var colors = new Color32[px.Length / 4];
            for (int i = 0; i < colors.Length; i++) colors[i] = new Color32 { b = px[4 * i], g = px[4 * i + 1], r = px[4 * i + 2], a = px[4 * i + 3] };
            return colors;
        }

        public void OnCreateQRCode(string str)
        {
            if (image == null)
            {
                // A missing target image throws, with the string that was to be encoded in the
                // message.
                throw new System.Exception( str + " RawImage is Null") ;
            }
            this.QrCodeStr = str;
            Color32[] data = Encode(this.QrCodeStr, this.encoded.width, this.encoded.height);
            this.encoded.SetPixels32(data);
            this.encoded.Apply();
            this.image.texture = this.encoded;
            // The displayed size is fixed at 120 by 120 whatever the texture size.
            this.image.rectTransform.sizeDelta = new Vector2(120, 120);
        }
    }
}
