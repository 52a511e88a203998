/*
 * Floating tip text with four animated presentations. Each read of Inst loads another
 * message_tips2 prefab under UI.popup. Show routes by type to a routine that sets the text,
 * positions the tip, plays the matching animator state, sizes the background and schedules
 * destruction. The skill, wing and cannon-title variants sit 150 units above the seat position
 * derived from Game.seatId and last 3, 3 and 4 seconds. The centre variant uses a fixed position
 * and lasts 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace Fish
{
    /// <summary>
    /// 更换后的tips
    /// </summary>
    public class MessageTip2 : MonoBehaviour
    {
        private static MessageTip2 _messageTip;

        public Image bg;
        public TextMeshProUGUI textTips = null;
        public Animator animator;
        public static MessageTip2 Inst
        {
            get
            {
                // Nothing is cached, so each read creates another tip; call Show once on the
                // returned instance.
                _messageTip = Asset.LoadPrefab(UI.popup, "ui_base", "message_tips2").GetComponent<MessageTip2>();
                return _messageTip;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="tips">提示文字</param>
        /// <param name="type">center显示在中间位置，其余显示在头顶</param>
        public void Show(string tips, MessageTypes type = MessageTypes.skill)
        {
            // The default type is skill. A value outside the four cases matches nothing, leaving
            // the tip without text or a destroy timer.
            switch (type)
            {
                case MessageTypes.skill:
                    ShowTypeSkill(tips);
                    break;
                case MessageTypes.center:
                    ShowTypeCenter(tips);
                    break;
                case MessageTypes.wing:
                    ShowTypeWing(tips);
                    break;
                case MessageTypes.cannonTitle:
                    ShowTypeCannonTitle(tips);
                    break;
                default:
                    break;
            }
        }

        private void ShowTypeCenter(string tips)
        {
            textTips.text = tips;

            // Percent2ValueUI(0, -0.25) gives the centre variant's target, the only one not tied
            // to a seat.
            Vector2 target = Position.Percent2ValueUI(0f, -0.25f);
            transform.localPosition = target;
            animator.Play("message_tips2_center");
            bg.rectTransform.sizeDelta = new Vector2(360f, 47f);
            Destroy(gameObject, 2f);
        }

        private void ShowTypeSkill(string tips)
        {
            textTips.text = tips;

            // Game.seatId becomes a relative seat, then a UI position, which is lifted 150 units
            // so the tip floats above it.
            Vector2 target = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            target.y += 150;
            transform.localPosition = target;
            animator.Play("message_tips2_skill");
            bg.rectTransform.sizeDelta = new Vector2(360f, 47f);
            Destroy(gameObject, 3f);
        }

        private void ShowTypeWing(string tips)
        {
            textTips.text = tips;

            Vector2 target = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            target.y += 150;
            transform.localPosition = target;
            animator.Play("message_tips2_wing");
            // Wing tips use a narrower 220-wide background; the other variants use 360 by 47.
            bg.rectTransform.sizeDelta = new Vector2(220f, 47f);
            Destroy(gameObject, 3f);
        }

        private void ShowTypeCannonTitle(string tips)
        {
            textTips.text = tips;

            Vector2 target = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            target.y += 150;
            transform.localPosition = target;
            animator.Play("message_tips2_cannon_title");
            bg.rectTransform.sizeDelta = new Vector2(360f, 47f);
            Destroy(gameObject, 4f);
        }

        public enum MessageTypes
        {
            skill,
            center,
            wing,
            cannonTitle
        }
    }
}
