/*
 * Represents one prize card in the lottery window. SetCardButtonInfo fills the card's amount, name
 * and icon from Config for a grade and prize. OnBtnCard reports taps as evt_lottery_card_btn with
 * cardIndex unless isTouch is set, and ShowCardFlip restarts the matching flip clip. SetCardData
 * fills the same fields for the won prize, destroys the button, and runs a timed sequence that
 * credits the prize, flies the card to the player's seat, may open the rating popup, and removes
 * the card.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class LotteryCard:MonoBehaviour
    {
        public int cardIndex;
        public Animator ani;
        public Text num;
        public Image icon;
        public TextMeshProUGUI pName;
        public Button cardBtn;
        public bool isTouch=false;
        public Dictionary<string, string> _nameDic = new Dictionary<string, string>();
        
        /// <summary>
        /// Timeline: a 2 s wait, then the add-property event with LotteryWindow.evtId. Next comes a
        /// 0.5 s shrink to zero while moving to the seat, a 3 s wait, the rating popup when
        /// Rating.source is not NONE, and finally the card removes itself.
        /// </summary>
        public void SetCardData(int grade,string prize)
        {
            Destroy(cardBtn.gameObject);
            Config.GetLottery(grade);
            num.text = Utils.MoneyFormat(Config.GetLotteryPrizeNum(grade, prize));
            // The name key is the prize id as a string in LotteryWindow._nameDic; an id missing
            // from that dictionary throws KeyNotFoundException.
            pName.text = Config.Str(LotteryWindow._nameDic[Config.GetLotterPrize(grade, prize).ToString()]);
            icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetLotteryPrizeIcon(grade, prize));
            int prizeId = Config.GetLotterPrize(grade, prize);
            Vector2 targetPos = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2f), GAction.CallFunc(() =>
            {
                EventCenter.Trigger(PropertyEvents.event_add_property, LotteryWindow.evtId);
            }), GAction.Spawn(GAction.ScaleTo(0.5f, 0, 0, 1f),GAction.MoveTo(0.5f,targetPos)), GAction.DelayTime(3f),GAction.CallFunc(()=> 
            {
                if (Rating.source != Rating.Source.NONE)
                {
                    UIPopup.Load("ui_rating", "rating", false);
                }
            }),GAction.RemoveSelf()));
        }

        public void OnBtnCard()
        {
            if (isTouch)
            {
                return;
            }
            EventCenter.Trigger("evt_lottery_card_btn", cardIndex);
        }

        public void ShowCardFlip(bool isSelect)
        {
            if (isSelect)
            {
                // Normal time 0 restarts the clip from its first frame even if it is already
                // playing.
                ani.Play("lottery_card_flip_select", 0, 0f);
            }
            else
            {
                ani.Play("lottery_card_flip_other", 0, 0f);
            }
        }

        public void SetCardButtonInfo(int grade,string prize)
        {
            Config.GetLottery(grade);
            num.text = Utils.MoneyFormat(Config.GetLotteryPrizeNum(grade, prize));
            pName.text = Config.Str(LotteryWindow._nameDic[Config.GetLotterPrize(grade, prize).ToString()]);
            icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetLotteryPrizeIcon(grade, prize));
            int prizeId = Config.GetLotterPrize(grade, prize);
        }
    }
}
