/*
 * Controls the auto-fire button. "on_show_auto_fire" switches its effect and mask on or off, and a
 * click opens the auto-fire popup. On the first unlock, Start hides the icon, button and frame. It
 * plays a collect effect that flies to the icon, then brings them back after 5 seconds through
 * ShowIcon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
	public class UI_AutoFire : MonoBehaviour
    {
        public GameObject effect;

        public GameObject maskGo;

        public GameObject frame;


        #region 事件

        private void OnEnable()
        {
            EventCenter.Listen("on_show_auto_fire", OnEventAutoFire);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("on_show_auto_fire", OnEventAutoFire);
        }

      
        public void OnEventAutoFire(params object[] arr)
        {
            // The single flag both shows or hides the effect and the mask.
            bool value = (bool)arr[0];
            effect.SetActive(value);
            maskGo.SetActive(value);
        }

        #endregion
        
        #region View

        public void Start()
        {
            // Only when the first-unlock check for this feature returns true is the icon hidden
            // and the fly-in effect played.
            if (FreeGuideMgr.inst.RemoveAndCheckFirstUnlock("DockFreeAutoFire"))
            {
                var img = transform.GetComponent<Image>();
                img.enabled = false;
                transform.GetComponent<Button>().enabled = false;
                frame.SetActive(false);
                var go = Asset.LoadPrefab(transform, "ui_effect", "item_collect");
                GameEffectItemCollect ui = go.GetComponent<GameEffectItemCollect>();
                ui.SrcBundle = "effect";
                ui.SrcPrefab = "ui_unlock_zidong00";
                ui.DstBundle = "effect";
                ui.DstPrefab = "ui_unlock_zidong01";
                // The effect starts from the position the effect component gives and ends at this
                // icon's world position.
                ui.SrcPoint = ui.GetBeginPosition();
                ui.DstPoint = img.transform.position;
                ui.Play();
                // Called by name after 5 seconds to restore the icon, button and frame.
                Invoke("ShowIcon", 5);
            }
        }

        private void ShowIcon()
        {
            transform.GetComponent<Image>().enabled = true;
            transform.GetComponent<Button>().enabled = true;
            frame.SetActive(true);
        }

        public void OnClick()
        {
            UIPopup.Load("ui_auto_fire", "auto_fire");
        }

        #endregion
    }
}
