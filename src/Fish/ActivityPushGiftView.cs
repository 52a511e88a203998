/*
 * Drives a push-notification gift panel from the shared ActivityPushGiftModel.inst state. Start
 * wires the get button and refreshes. The panel refreshes again each time the app regains focus,
 * so the button state is re-read after the player comes back from elsewhere. A nonzero ErrorCode
 * stops both the click and the refresh. Otherwise, "notifications enabled and reward not yet
 * taken" picks the yellow button sprite, and any other case picks the grey one. A click with
 * notifications off offers to open the device notification settings; with them on, it either shows
 * the already-claimed tip or sends the claim request.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    /// <summary>
    /// 推送有礼活动界面
    /// </summary>
    public class PushGiftView : MonoBehaviour
    {
        public Button GetButton;

        public Image RewardItem1Icon;
        public Text RewardItem1Num;
        public Text RewardItem1Name;

        public Image RewardItem2Icon;
        public Text RewardItem2Num;
        public Text RewardItem2Name;

        void Start()
        {
            GetButton.onClick.AddListener(OnClickGetButton);
            RefreshView();
        }
        void OnApplicationFocus(bool focus)
        {
            // Only gaining focus triggers a refresh; losing focus leaves the view as it is.
            if(focus)
            RefreshView();
        }
        void OnClickGetButton()
        {
            // 判断客户端是否配置/获取到生效的奖励
            if (ActivityPushGiftModel.inst.ErrorCode != 0)
            {   
                return;
            }

            // The claimed check runs only when notifications are on, so a player with
            // notifications off always gets the settings prompt, even after claiming.
            if (ActivityPushGiftModel.inst.IsEnableNotification())
            {
                if (ActivityPushGiftModel.inst.IsGetReward())
                {
                    string content = "您本周已经领取过奖励";
                    MessageTip.Inst.Show(content, 2f);
                    return;
                }

                // 发送领取礼包请求
                ActivityPushGiftModel.inst.SendGetGiftMessage();
            }
            else
            {
                string content = "尚未开启推送通知，是否前往设置";
                // The first delegate is the confirm action and opens the notification settings;
                // the null second argument means cancelling does nothing extra.
                MessageBox.Inst.Show(
                    delegate
                    {
                        ActivityPushGiftModel.inst.OpenMobileNotificationView();
                    },
                    null,
                    content);
            }
        }

        // 刷新界面状态
        void RefreshView()
        {
            // 判断客户端是否配置/获取到生效的奖励
            if (ActivityPushGiftModel.inst.ErrorCode != 0)
            {
                return;
            }
            // Enabled means both conditions hold; for example, notifications on but reward taken
            // gives false and the grey sprite.
            bool isEnalbe = false;
            if (ActivityPushGiftModel.inst.IsEnableNotification() && !ActivityPushGiftModel.inst.IsGetReward())
                isEnalbe = true;

            Image btnImg = GetButton.GetComponent<Image>();
            if (isEnalbe)
            {
                btnImg.sprite = Asset.LoadSprite("atlas_activity_push_gift", "activity_push_gift_btn_yellow");
            }
            else
            {
                btnImg.sprite = Asset.LoadSprite("atlas_activity_push_gift", "activity_push_gift_btngrey");
            }

            // 推送有礼固定两档
            if (ActivityPushGiftModel.inst.RewardItems.Count != 2)
            {
                Debug.LogWarning(string.Format("Notice gift count is incorrect : {0}", ActivityPushGiftModel.inst.RewardItems.Count));
            }
        }
    }
}
