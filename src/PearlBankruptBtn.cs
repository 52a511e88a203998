/*
 * Button for the bankruptcy pearl gift that opens its popup during play and counts down once a
 * second. Each new value is stored back in PearlGiftData, so the count lives in shared data rather
 * than on this component.
 */
using UnityEngine;
using UnityEngine.UI;
using Fish;

public class PearlBankruptBtn : MonoBehaviour
{
    public Text timeText;
    private int remainTime;

    public void OnBtnPearlGift() {
        if (Game.playing) {
            UIPopup.Load("ui_activity_pearlgift", "activity_pearlgift_bankrupt");
            PearlGiftData.inst.isOpenBankruptGift = true;
        }
    }
    void OnEnable() {
       InvokeRepeating("RefrushTime", 0, 1);
    }
    void OnDisable() {
        CancelInvoke("RefrushTime");
    }
    private void RefrushTime() {
        remainTime = PearlGiftData.inst.msgPearBankruptGift.countdown;
        // At zero, an opened gift just pins the count at 0; otherwise the finish event fires and
        // the button hides.
        if (remainTime <= 0) {
            if (PearlGiftData.inst.isOpenBankruptGift) {
                PearlGiftData.inst.msgPearBankruptGift.countdown = 0;
            } else {
                EventCenter.Trigger("ZHENZHU_BANKRUPT_FINISH_GIFT");
                gameObject.SetActive(false);
            }
        } else {
            remainTime--;
            // For example, 3725 becomes 3724 and reads 01:02:04.
            timeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", remainTime / 3600, (remainTime / 60) % 60, remainTime % 60);
            PearlGiftData.inst.msgPearBankruptGift.countdown = remainTime;
        }
    }
}
