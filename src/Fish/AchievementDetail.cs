/*
 * Renders one row of the achievement detail list, with its expandable detail panel, and starts the
 * reward claim. SetData fills the row from a server detail entry and picks the frame, colors and
 * button state from the entry's state. Rows coordinate through the event center. A click toggles
 * the row's panel and broadcasts its index and achievement id, and every other row closes its own
 * panel. A claim broadcasts the reward positions before sending the request, and the
 * get_achievement_reward event closes the panel afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;
using DG.Tweening;

namespace Fish
{
    public class AchievementDetail : MonoBehaviour
    {
        public GameObject detailNode;
        /// <summary>
        /// Index of this row in the list, assigned by SetData. OnClickItem compares it with the
        /// broadcast index to tell this row's own click from a click on another row.
        /// </summary>
        public int detailId;
        private long achievement_id;
        private bool isSelected;
        public GameObject btnEff;
        public GameObject rewardPos;
        public GameObject RedDot;
        public ActivityTipsPointer tips;

        public Button btn;
        public Image bgImg;
        public Image rewardImg;
        public Image processImg;
        public Image receivedImg;
        public Text achievePoint;
        public Text textBtn;
        public Text textReward;
        public TextMeshProUGUI textAchieveName;
        public TextMeshProUGUI textAchieveDetail;
        public TextMeshProUGUI textAchieveProcess;

        public TextMeshProUGUI textDetailDesc;
        public TextMeshProUGUI textDetailState;
        public Image detailrReceivedImg;
        public Text detailAchievePoint;
        public Text detailTextReward;
        public Image detailRewardImg;

        /// <summary>
        /// Set while a claim is pending, so repeated taps within 3 seconds send no second request.
        /// DelayReward clears it.
        /// </summary>
        private bool isReward;
        private int count;
        private string iconName;

        /// <summary>
        /// Toggles the panel: the first click opens it and a second click on the same row closes
        /// it. The event is sent in both cases, so the list can open or close the gap for the
        /// panel.
        /// </summary>
        public void OnClickDetail()
        {
            detailNode.SetActive(true);
            if (!isSelected)
            {
                isSelected = true;
                detailNode.SetActive(true);
            }
            else
            {
                isSelected = false;
                detailNode.SetActive(false);
            }
            EventCenter.Trigger("on_click_detail_achievement_item", detailId, achievement_id);
        }

        /// <summary>
        /// Selection is reset and the panel closed first, because RefreshList calls this again on
        /// existing rows to bind new data.
        /// </summary>
        public void SetData(MsgAchievementInfo.AchieveSub.AchieveDetail info,int idx)
        {
            isReward = false;
            detailId = idx;
            detailNode.SetActive(false);
            isSelected = false;

            // Ids 101 and 102 use fixed string keys for both the tip title and the description.
            // Other ids read name and description from the item config, and the tip is left
            // unchanged when no item is found.
            switch (info.itemId)
            {
                case 101:
                    tips.desc = Config.Str("string_jinbi");
                    tips.title = Config.Str("string_jinbi");
                    break;
                case 102:
                    tips.desc = Config.Str("string_zuanshi");
                    tips.title = Config.Str("string_zuanshi");
                    break;
                default:
                    Config.Item item = Config.GetItem(info.itemId);
                    if (item != null)
                    {
                        tips.desc = Config.Str(item.itemDesc);
                        tips.title = Config.Str(item.itemName);
                    }
                    break;
            }

            if (info.state == (int)MsgAchievementInfo.AchieveItemState.RECEIVED)
            {
                btnEff.SetActive(false);
                bgImg.sprite = Asset.LoadSprite("atlas_achievement", "achievement_frame_yellow");
                processImg.sprite= Asset.LoadSprite("atlas_achievement", "achievement_process_green");
                // Dividing by 255 turns byte channel values into Unity's 0 to 1 range, so (203,
                // 94, 41, 255) becomes about (0.80, 0.37, 0.16, 1).
                textAchieveName.color = new Color(203, 94, 41, 255) / 255;
                textAchieveDetail.color = new Color(133, 89, 53, 255) / 255;
                textAchieveProcess.color = new Color(149, 89, 41, 255) / 255;
                btn.gameObject.SetActive(false);
                RedDot.SetActive(false);
            }
            else
            {
                btn.gameObject.SetActive(true);
                bgImg.sprite = Asset.LoadSprite("atlas_achievement", "achievement_frame_blue");
                processImg.sprite = Asset.LoadSprite("atlas_achievement", "achievement_process_yellow");
                textAchieveName.color = new Color(21, 107, 181, 255) / 255;
                textAchieveDetail.color = new Color(61, 114, 159, 255) / 255;
                textAchieveProcess.color = new Color(61, 114, 159, 255) / 255;
                // UNRECEIVED gets a gray, disabled button with no effect or dot. Any other state
                // that is not RECEIVED gets the highlight effect, an enabled button and the red
                // dot.
                if (info.state == (int)MsgAchievementInfo.AchieveItemState.UNRECEIVED)
                {
                    btnEff.SetActive(false);
                    btn.enabled = false;
                    Utils.SetGray(btn.image);
                    Utils.SetGray(textBtn);
                    RedDot.SetActive(false);
                }
                else
                {
                    btnEff.SetActive(true);
                    btn.enabled = true;
                    Utils.SetNormal(btn.image);
                    Utils.SetNormal(textBtn);
                    RedDot.SetActive(true);
                }
            }

            iconName = info.icon;
            count = info.count;
            achievement_id = info.achievement_id;
            rewardImg.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            // Multiplying by 1.0f forces float division, so process 3 of total 10 fills 0.3
            // instead of 0.
            processImg.fillAmount = 1.0f * info.process / info.total;
            receivedImg.gameObject.SetActive(info.state == (int)MsgAchievementInfo.AchieveItemState.RECEIVED);
            achievePoint.text = info.achievement_point.ToString();
            // UNRECEIVED shows the string_weidacheng text, UNRECEIVE shows string_lingqu, and any
            // other state leaves the label empty.
            textBtn.text = info.state == (int)MsgAchievementInfo.AchieveItemState.UNRECEIVED ? Config.Str("string_weidacheng") : info.state == (int)MsgAchievementInfo.AchieveItemState.UNRECEIVE ? Config.Str("string_lingqu") : "";
            textReward.text = Utils.AbbrWanGreatThan10000(info.count);

            textAchieveName.text = info.title;
            textAchieveDetail.text = info.desc;
            textAchieveProcess.text = $"{info.process}/{info.total}";

            textDetailDesc.text = info.longDesc;
            textDetailState.text = info.completions_date;
            detailrReceivedImg.gameObject.SetActive(info.state == (int)MsgAchievementInfo.AchieveItemState.RECEIVED);
            detailAchievePoint.text = info.achievement_point.ToString();
            detailTextReward.text = Utils.AbbrWanGreatThan10000(info.count);
            detailRewardImg.sprite = Asset.LoadSprite("atlas_icon", info.icon);
        }

        /// <summary>
        /// Listening runs from Awake to OnDestroy, not from OnEnable, so rows that the scroll view
        /// has deactivated off screen still react to clicks on other rows and to claims.
        /// </summary>
        private void Awake()
        {
            isSelected = false;
            EventCenter.Listen("on_click_detail_achievement_item", OnClickItem);
            EventCenter.Listen("get_achievement_reward", OnEvtShowRewardEff);
        }

        private void OnDestroy()
        {
            isSelected = false;
            EventCenter.Ignore("on_click_detail_achievement_item", OnClickItem);
            EventCenter.Ignore("get_achievement_reward", OnEvtShowRewardEff);
        }

        /// <summary>
        /// arr[0] is the clicked row's index. Every other row closes its panel, so at most one
        /// panel stays open.
        /// </summary>
        private void OnClickItem(params object[] arr)
        {
            int id = (int)arr[0];
            if (id != detailId)
            {
                isSelected = false;
                detailNode.SetActive(false);
            }
        }
        /// <summary>
        /// Sends the world positions of the reward icon and the point label, together with icon
        /// name, count and row index; the main window uses these to place its fly-out animations.
        /// It then requests the reward for this achievement under the current main id.
        /// </summary>
        public void OnBtnReward()
        {
            if (isReward)
            {
                return;
            }
            isReward = true;
            Invoke("DelayReward", 3);
            EventCenter.Trigger("click_achievement_reward_btn", rewardPos.transform.position, achievePoint.transform.position, iconName, count, detailId);
            NetSender.SendGetAchievementReward((long)achievement_id, Achievement.inst.main_id);
        }
        private void DelayReward()
        {
            isReward = false;
        }
        private void OnEvtShowRewardEff(params object[] arr)
        {
            this.detailNode.SetActive(false);//领取后关闭details弹窗
            this.isSelected = false;
        }
    }
}
