/*
 * Flips a card by scaling its x to zero, swapping which face is active, then scaling back; each
 * half takes 0.15 seconds through GAction.
 */
using UnityEngine;

namespace Fish
{
    // 翻牌: 绕 Y 轴翻转(宽度缩到 0 时换面), fg 是正面, bg 是背面
    public class FlipCard : MonoBehaviour
    {
        const float HalfTime = 0.15f;

        public Transform bg;
        public GameObject fg;

        public void FlipToBack()
        {
            // Does nothing when the card already shows its back, so repeated calls start no second
            // flip.
            if (fg.activeSelf)
            {
                gameObject.RunAction(Flip(false));
            }
        }

        public void FlipToFront()
        {
            if (!fg.activeSelf)
            {
                gameObject.RunAction(Flip(true));
            }
        }

        // 转一圈回到当前这一面
        public void Circle()
        {
            bool front = fg.activeSelf;
            // Two flips in sequence, first to the other face and then back, so the card ends on
            // the face it started with.
            gameObject.RunAction(GAction.Sequence(Flip(!front), Flip(front)));
        }

        GAction Flip(bool front)
        {
            // The scale is captured when the action is built, and the second half restores that
            // width.
            Vector3 s = transform.localScale;
            return GAction.Sequence(
                GAction.ScaleTo(HalfTime, 0, s.y, s.z),
                GAction.CallFunc(() => ShowFace(front)),
                GAction.ScaleTo(HalfTime, s.x, s.y, s.z));
        }

        void ShowFace(bool front)
        {
            fg.SetActive(front);
            bg.gameObject.SetActive(!front);
        }
    }
}
