/*
 * Drives the achievement entry button. Awake names its red dot. Start plays a one-time unlock
 * effect that flies to the button when the guide reports a first unlock. A click sends the
 * achievement info request.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    public class AchievementBtn : MonoBehaviour
    {
        public GameRedDot dot;

        void Awake()
        {
            dot.SetDotName("achievement_system");
            dot.SetDotVisibleDefault();
        }

        void Start()
        {
            // When the guide check returns true, the button and the notice image are hidden while
            // the effect plays, and ShowIcon restores both after 5 seconds. When it returns false,
            // nothing is hidden.
            if (FreeGuideMgr.inst.RemoveAndCheckFirstUnlock("DockFreeAchievement"))
            {
                Transform button = transform.Find("Button");
                button.gameObject.SetActive(false);
                transform.Find("notice/Image").gameObject.SetActive(false);

                // The effect starts at its own begin position and ends at the button's world
                // position, using one source prefab and one destination prefab from the effect
                // bundle.
                GameEffectItemCollect effect = Asset.LoadPrefab(transform,"ui_effect", "item_collect").GetComponent<GameEffectItemCollect>();
                effect.SrcBundle = "effect";
                effect.SrcPrefab="ui_unlock_achievement00";
                effect.DstBundle = "effect";
                effect.DstPrefab="ui_unlock_achievement01"; 
                effect.SrcPoint = (Vector2)effect.GetBeginPosition();
                effect.DstPoint = button.position;
                effect.Play();
                Invoke("ShowIcon", 5);
            }
        }

        void ShowIcon()
        {
            transform.Find("Button").gameObject.SetActive(true);
            transform.Find("notice/Image").gameObject.SetActive(true);
        }

        public void OnBtnAchievement()
        {
            NetSender.SendGetAchievementInfo(1, 0, 0);
        }
    }
}
