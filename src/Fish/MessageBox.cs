/*
 * A modal message dialog that shows text with an OK button, optionally a Cancel button and a
 * "don't prompt again" toggle, and reports the user's choice through stored callbacks. Each read
 * of Inst calls UIPopup.Load, so a caller takes the returned dialog and calls one Show overload on
 * it. Either button runs its own callback and passes the toggle state to the third callback if one
 * is set. It then clears those three callbacks and destroys the dialog. The destroy callback runs
 * from OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class MessageBox : WindowBase
    {
        /// <summary>
        /// Overwritten on every read of Inst.
        /// </summary>
        private static MessageBox _messageBox;
        /// <summary>
        /// _callback1 runs on OK, _callback2 on Cancel, and _callback3 on either button with the
        /// toggle's isOn value.
        /// </summary>
        protected MessageCallback _callback1;
        protected MessageCallback _callback2;
        protected MessageCallback2 _callback3;
        /// <summary>
        /// Runs when the object is destroyed, whatever the cause.
        /// </summary>
        protected MessageCallback _destroyCallback;

        public TextMeshProUGUI tips;
        public TextMeshProUGUI tips2;
        public Button btnOk;
        public Text btnOkText;
        public Button btnCancel;
        public Toggle toggle;
        public GameObject dontPromptAgainGo;

        public static MessageBox Inst
        {
            get
            {
                // Inst calls UIPopup.Load again on each read rather than returning the cached
                // field, so keep the result when more than one call is needed. It returns null if
                // loading fails.
                GameObject obj = UIPopup.Load("ui_base", "message_box", false);
                if (obj != null)
                {
                    _messageBox = obj.GetComponent<MessageBox>();
                    return _messageBox;
                }
                return null;
            }
        }

        public void OnDestroy()
        {
            // RemoveCallBack does not clear _destroyCallback, so this also fires after OK or
            // Cancel destroys the dialog.
            if (_destroyCallback != null)
            {
                _destroyCallback();
            }
        }

        public void OnbtnOk()
        {
            if (_callback1 != null)
            {
                _callback1();
            }
            // The toggle state is reported on both OK and Cancel, so the third callback sees it
            // whichever button was pressed.
            if (_callback3 != null)
            {
                _callback3(toggle.isOn);
            }
            // Callbacks are cleared before Destroy, which Unity defers to the end of the frame. A
            // second press in that frame then runs no callback again.
            RemoveCallBack();
            Destroy(gameObject);
        }

        public void OnbtnCancel()
        {
            if (_callback2 != null)
            {
                _callback2();
            }
            if (_callback3 != null)
            {
                _callback3(toggle.isOn);
            }
            RemoveCallBack();
            Destroy(gameObject);
        }

        /// <summary>
        /// 提示对话框
        /// </summary>
        public void Show(string detail)
        {
            tips.text = detail;
            // Single-button layout: OK moves to (0, -60), and the Cancel button and the toggle row
            // are hidden.
            btnOk.transform.localPosition = new Vector3(0, -60, 0);
            btnCancel.gameObject.SetActive(false);
            dontPromptAgainGo.SetActive(false);
        }

        public void Show(MessageCallback callback, string detail)
        {
            // Removing the same delegate before adding it keeps it from being registered twice
            // when Show is called again with it. Other delegates already attached remain.
            if (_callback1 != null)
            {
                _callback1 -= callback;
            }
            _callback1 += callback;

            tips.text = detail;
            btnOk.transform.localPosition = new Vector3(0, -60, 0);
            btnCancel.gameObject.SetActive(false);
            dontPromptAgainGo.SetActive(false);
        }

        public void ShowWithDestroy(MessageCallback callback, string detail, MessageCallback destroyCallback)
        {
            _destroyCallback = destroyCallback;
            Show(callback, detail);
        }

        public void Show(MessageCallback callback1, MessageCallback callback2, string detail)
        {
            if (_callback1 != null)
            {
                _callback1 -= callback1;
            }
            _callback1 += callback1;

            if (_callback2 != null)
            {
                _callback2 -= callback2;
            }
            _callback2 += callback2;

            // Two-button form: the button positions stay as the prefab has them, and only the
            // toggle row is hidden.
            tips.text = detail;
            dontPromptAgainGo.SetActive(false);
        }

        public void Show(MessageCallback callback1, MessageCallback callback2, MessageCallback2 callback3, string detail)
        {
            if (_callback1 != null)
            {
                _callback1 -= callback1;
            }
            _callback1 += callback1;

            if (_callback2 != null)
            {
                _callback2 -= callback2;
            }
            _callback2 += callback2;

            if (_callback3 != null)
            {
                _callback3 -= callback3;
            }
            _callback3 += callback3;

            tips.text = detail;
            // The three-callback form leaves dontPromptAgainGo as the prefab has it and fills
            // tips2 from Config.Str.
            tips2.text = Config.Str("string_buzaitishi");
        }

        /// <summary>
        /// 更改确定按钮文本的对话框
        /// </summary>
        /// <param name="detail">提示内容</param>
        /// <param name="text">确定按钮文本</param>
        public void ShowWithChangeBtnText(MessageCallback callback1, MessageCallback callback2, string detail, string text)
        {
            if (_callback1 != null)
            {
                _callback1 -= callback1;
            }
            _callback1 += callback1;

            if (_callback2 != null)
            {
                _callback2 -= callback2;
            }
            _callback2 += callback2;

            tips.text = detail;
            // The OK label is replaced here, and no other Show overload resets it.
            btnOkText.text = text;
            dontPromptAgainGo.SetActive(false);
        }

        private void RemoveCallBack()
        {
            if (_callback1 != null)
            {
                // Subtracting a delegate from itself leaves null, which clears every handler added
                // by repeated Show calls.
                _callback1 -= _callback1;
            }

            if (_callback2 != null)
            {
                _callback2 -= _callback2;
            }

            if (_callback3 != null)
            {
                _callback3 -= _callback3;
            }
        }
    }
}
