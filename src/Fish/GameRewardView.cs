/*
 * Shows a popup of received gift items and grants each item's property as the popup closes.
 * GameReward picks the small or large prefab by item count. GameRewardView fills at most ten
 * numbered slots through GameRewardItem and runs a countdown. On close, in the game scene, it
 * flies the icons toward the player's seat. Items past the tenth are handed back to
 * GameReward.Inst when the view is destroyed, so long lists appear as successive popups.
 */
namespace Fish
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    using System;
    using System.Collections.Generic;
    using UnityEngine.SceneManagement;

    public class GameReward
    {
        /// <summary>
        /// Shared instance that GameRewardView.OnDestroy uses to open the next popup for leftover
        /// items.
        /// </summary>
        public static GameReward Inst = new GameReward();
        private static GameReward _gameReward;

        public Animation ani;

        public void ShowReward(MsgGiftItem[] items, MsgArtifactAddition artifactAddition = null)
        {
            ShowReward(new List<MsgGiftItem>(items), artifactAddition);
        }

        public void ShowReward(List<MsgGiftItem> msgGiftItems, MsgArtifactAddition artifactAddition = null)
        {
            if (msgGiftItems != null && msgGiftItems.Count > 0)
            {
                // Five or fewer items load reward_5 and more load reward. For example, 3 items
                // give reward_5, while 12 give reward, which shows ten items and defers two.
                if (msgGiftItems.Count <= 5)
                {
                    GameRewardView gameReward = UIPopup.Load<GameRewardView>("ui_common", "reward_5");
                    if (gameReward != null)
                    {
                        gameReward.ShowReward(msgGiftItems, artifactAddition);
                    }
                }
                else
                {
                    GameRewardView gameReward = UIPopup.Load<GameRewardView>("ui_common", "reward");
                    if (gameReward != null)
                    {
                        gameReward.ShowReward(msgGiftItems, artifactAddition);
                    }
                }
            }
            else
            {
                Debug.Log("rewards count err!");
            }
        }
    }
}

namespace Fish
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// One reward slot: it sets its count text and icon from a gift item and keeps the property
    /// event id that is fired when the slot is disabled.
    /// </summary>
    public class GameRewardItem : MonoBehaviour
    {
        public enum ItemType
        {
            gold,
            diamond,
            medal,
            item,
        }

        private int count;

        public Image icon;
        public UnityEngine.UI.Text num;

        public ItemType itemType;
        int evtId = 0;

        Config.Item itemInfo;

        public GameObject lightCheng;
        public GameObject lightZi;

        public void SetItemData(MsgGiftItem itm)
        {
            num.text = Utils.MoneyFormat(itm._count, Utils.MoneyFormatter.Normal).ToString();
            count = itm._count;
            // For ids 3901 to 3911 the count is read as hours: 999999 or more shows 永久, otherwise
            // whole days, so 72 shows 3天 and 30 shows 1天.
            if(itm._id >= 3901 && itm._id <= 3911){
                if(count >= 999999){
                    num.text = "永久";
                }else{
                    num.text = (count/24).ToString() + "天";
                }
            }

            // An event id carried by the message (anything but -1) is reused. Otherwise a property
            // event is registered with 6f, the count and the item id, and the returned id is kept.
            if (itm._evtId != -1)
            {
                evtId = itm._evtId;
            }
            else
            {
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(6f, count, itm._id);
            }

            if (itm._id == 101) { //金子
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_gold5");
                itemType = ItemType.gold;
            } else if (itm._id == 102) {//钻石
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
                itemType = ItemType.diamond;
            } else if (itm._id == 103) {//鱼票
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_medal");
                itemType = ItemType.medal;
            }else if (itm._id == 3104) {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
                itemType = ItemType.medal;
            } else if(Config.GetItem(itm._id) != null){ //其它
                itemInfo = Config.GetItem(itm._id);
                icon.sprite = Asset.LoadSprite("atlas_icon", itemInfo.icon);
                itemType = ItemType.item;
            }
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }

        /// <summary>
        /// Destroying the window disables its slots, which fires each slot's stored id through
        /// event_add_property.
        /// </summary>
        void OnDisable()
        {
            EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
        }
    }
}

namespace Fish
{
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    using System;
    using System.Collections.Generic;
    using UnityEngine.SceneManagement;

	public class GameRewardView : WindowBase
	{
        private static GameReward _gameReward;

		public TextMeshProUGUI timeText;
		private int countTime = 5;
		/// <summary>
		/// Used both as the icon tween length and as the Destroy delay, so the icons finish moving
		/// as the window goes.
		/// </summary>
		private float recoveryTime = 0.7f;
		public Image bg;

        public Animation ani;

        private List<GameRewardItem> itemList = new List<GameRewardItem>();

		void Start()
		{
			InvokeRepeating ("CountDown", 0, 1f);
		}

        void OnDestroy()
        {
            // Leftover items open the next popup and return early, so lottery_reward_ani_finish
            // fires only after the last popup.
            if (giftItemTmp != null && giftItemTmp.Count > 0)
            {
                GameReward.Inst.ShowReward(giftItemTmp);
                return;
            }
            EventCenter.Trigger("lottery_reward_ani_finish");
        }

        List<MsgGiftItem> giftItemTmp;

        public GameObject artifactImg;
        public TextMeshProUGUI artifactAdd;

        public void ShowReward (List<MsgGiftItem> msgGiftItems, MsgArtifactAddition artifactAddition = null) 
        {
            if (msgGiftItems != null && msgGiftItems.Count > 10)
            {
                // Items past the tenth are kept for OnDestroy. With 23 items, 13 are kept here and
                // that next popup later keeps 3. Later popups get no artifactAddition.
                giftItemTmp = msgGiftItems.GetRange(10, msgGiftItems.Count - 10);
            }
            if (msgGiftItems != null && msgGiftItems.Count > 0) {
                int num = Math.Min(msgGiftItems.Count, 10);

                // The animation clip follows the shown count, so 7 items play reward_7.
                string aniName = "reward_" + num;

                ani.Play(aniName);

                for (var i = 0; i < num; i++) {
                    // Slots are children of bg named 1 through num, so bg needs a child for each
                    // index up to ten.
                    GameRewardItem rewardItem = bg.transform.Find((i + 1).ToString()).GetComponent<GameRewardItem>();
                    MsgGiftItem item = msgGiftItems[i];
                    rewardItem.SetItemData(item);
                    itemList.Add(rewardItem);
                }
            } else {
                CancelInvoke("CountDown");
                UnityEngine.Object.Destroy(gameObject, recoveryTime);
            }

            // The addition label appears only for a nonzero ratio. Item id 3555 picks one format
            // string and every other id picks the other, each filled with the ratio.
            if (artifactAddition != null && artifactAddition.ratio != 0)
            {
                artifactImg.SetActive(true);
                if(artifactAddition.itemId == 3555)
                {
                    artifactAdd.text = String.Format(Config.Str("string_shenqijubaopenshengxiao"), artifactAddition.ratio);
                }
                else
                {
                    artifactAdd.text = String.Format(Config.Str("string_shenqichibangshengxiao"), artifactAddition.ratio);
                }
            }

            Audio.PlayEffect("reward");
        }

        /// <summary>
        /// Stops the countdown first so CountDown cannot run ItemRecovery a second time.
        /// </summary>
        public void OnBtnClose()
        {
            CancelInvoke("CountDown");
            ItemRecovery();
            Destroy(gameObject, 0.05f);
        }

		/// <summary>
		/// countTime starts at 5 and the first call runs at once, so the label shows 4, 3, 2, 1.
		/// The call at about three seconds reaches 1, stops repeating and starts recovery.
		/// </summary>
		void CountDown()
		{
			countTime--;
			timeText.text = countTime.ToString();
			if (countTime <= 1) {
				CancelInvoke("CountDown");
				ItemRecovery();
				UnityEngine.Object.Destroy(gameObject, recoveryTime);
			}
		}

		/// <summary>
		/// Chooses the close behaviour by the active scene's name: game, lobby, or a
		/// MAGIC_RESULT_FINISH event for any other scene.
		/// </summary>
		void ItemRecovery()
        {
			if (SceneManager.GetActiveScene().name == "game") {
				ItemRecoveryGame();
			}
			else if (SceneManager.GetActiveScene().name == "lobby") {
				ItemRecoveryLobby();
			} else {
                EventCenter.Trigger("MAGIC_RESULT_FINISH");
            }
		}

		private class RewardsItemCompairer : IComparer<MsgGiftItem>
		{
			public int Compare (MsgGiftItem x, MsgGiftItem y)
			{
				return x._id - y._id;
			}
		}

		/// <summary>
		/// Each slot's first child moves to the local player's seat while shrinking to 0.2. Gold
		/// and diamond go to the property position, and all other types go to the cannon position.
		/// </summary>
		void ItemRecoveryGame(){
			int seatAbs = Position.GetRelativeSeat (Game.seatId);
			for (int i = 0; i < itemList.Count; i++) {
				GameRewardItem item = itemList [i];
				GameObject go = item.transform.GetChild(0).gameObject;
				if (item.itemType == GameRewardItem.ItemType.gold || item.itemType == GameRewardItem.ItemType.diamond) {
					Vector2 pos = Position.GetPropertyPositionUI (seatAbs);
					go.RunAction(GAction.Spawn(GAction.MoveTo(recoveryTime, pos).Ease(EaseType.QuadOut), GAction.ScaleTo(recoveryTime, 0.2f, 0.2f, 1)));
				} else {
					Vector2 pos = Position.GetCannonPositionUI (seatAbs);
					go.RunAction(GAction.Spawn(GAction.MoveTo(recoveryTime, pos).Ease(EaseType.QuadOut), GAction.ScaleTo(recoveryTime, 0.2f, 0.2f, 1)));
				}
			}
		}

		void ItemRecoveryLobby(){
		}
	}
}
