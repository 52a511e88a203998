/*
 * Plays a one-time unlock animation for the season entry button. On Start, if the first-unlock
 * check passes, the icon, button, red point and idle effect are hidden and a collect effect flies
 * from its start point to the icon; ShowIcon restores them five seconds later.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class SeasonEntry : MonoBehaviour
    {
        public Image RedPointImg;

        void Start()
        {
            if (FreeGuideMgr.inst.RemoveAndCheckFirstUnlock("DockFreeSeason"))
            {
                RedPointImg.enabled = false;
                var img = transform.GetComponent<Image>();
                img.enabled = false;
                transform.GetComponent<Button>().enabled = false;
                transform.Find("saijibuji_eff").gameObject.SetActive(false);
                // The effect is built from the ui_effect bundle and aimed at the icon's world
                // position taken before playing.
                var eff = Asset.LoadPrefab(transform, "ui_effect", "item_collect").GetComponent<GameEffectItemCollect>();
                eff.SrcBundle = "effect";
                eff.SrcPrefab = "ui_unlock_season00";
                eff.DstBundle = "effect";
                eff.DstPrefab = "ui_unlock_season01";
                eff.SrcPoint = eff.GetBeginPosition();
                eff.DstPoint = img.transform.position;
                eff.Play();

                // Invoke looks the method up by name, so renaming ShowIcon silently stops the icon
                // from reappearing.
                Invoke("ShowIcon", 5);
            }
        }

        private void ShowIcon()
        {
            RedPointImg.enabled = true;
            transform.GetComponent<Image>().enabled = true;
            transform.GetComponent<Button>().enabled = true;
            transform.Find("saijibuji_eff").gameObject.SetActive(true);
        }
    }
}
