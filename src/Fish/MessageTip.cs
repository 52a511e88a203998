/*
 * A short-lived text tip. Inst loads the message_tips popup on first use and reuses it while it
 * still exists. Show sets the text and schedules the object's destruction after duration seconds
 * (2 by default).
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
namespace Fish
{
    public class MessageTip : MonoBehaviour
    {
        private static MessageTip _messageTip;
        private static GameObject obj = null;

        public Image bg;
        public TextMeshProUGUI textTips;

        public static MessageTip Inst
        {
            get
            {
                // After Destroy, Unity's overloaded == makes obj compare equal to null, so the
                // next read of Inst loads a new tip.
                if (obj != null)
                {
                    _messageTip = obj.GetComponent<MessageTip>();
                    return _messageTip;
                }
                obj = UIPopup.Load("ui_base", "message_tips", true);
                _messageTip = obj.GetComponent<MessageTip>();
                return _messageTip;
            }
        }

        public void Show(string tips, float duration = 2f)
        {
            textTips.text = tips;
            Destroy(gameObject, duration);
        }
    }
}
