/*
 * Plays a one-off tip. A hammer pops in and waits 2 seconds, then the tip becomes touchable and
 * the mask is removed. The hammer then flies to p04 while shrinking to nothing, destroys eff and
 * raises show_forge_tip. The whole object removes itself 7 seconds after starting. OnBtnClose
 * works only after the tip becomes touchable, and only once. It cancels both sequences, plays a
 * shorter 0.5-second fly-away that raises the same event, and removes the object after 5 seconds.
 */
using UnityEngine;

namespace Fish
{
    public class GameUIForgeTip : MonoBehaviour
    {
        public GameObject hummer;
        public GameObject p04;
        public GameObject eff;
        public GameObject mask;

        private bool isCanTouch;
        void Start()
        {
            ShowHummerFly();
        }

        void ShowHummerFly()
        {
            hummer.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.1f, 1, 1, 1),
                GAction.DelayTime(2),
                GAction.CallFunc(() =>
                {
                    isCanTouch = true;
                    mask.SetActive(false);
                }),
                GAction.Spawn(
                        GAction.MoveTo(0.8f, p04.transform.localPosition),
                        GAction.ScaleTo(0.8f, 0, 0, 0)),
                GAction.CallFunc(() =>
                {
                    if (eff)
                    {
                        GameObject.Destroy(eff);
                        eff = null;
                    }
                }),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger("show_forge_tip");
                }))
            );
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(7.0f),
                GAction.RemoveSelf()
            ));
        }

        public void OnBtnClose()
        {
            // The flag blocks presses during the first 2 seconds and repeat presses.
            if (!isCanTouch) return;
            isCanTouch = false;
            if (eff)
            {
                GameObject.Destroy(eff);
                eff = null;
            }
            mask.SetActive(false);
            hummer.gameObject.StopAllActions();
            // Stopping the root's actions cancels the pending 7-second removal, so the 5-second
            // one below replaces it.
            gameObject.gameObject.StopAllActions();
            hummer.gameObject.RunAction(GAction.Sequence(
                        GAction.Spawn(
                                GAction.MoveTo(0.5f, p04.transform.localPosition),
                                GAction.ScaleTo(0.5f, 0, 0, 0)),
                        GAction.CallFunc(() =>
                        {
                            EventCenter.Trigger("show_forge_tip");
                        })));
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(5.0f),
                GAction.RemoveSelf()
            ));
        }
    }
}
