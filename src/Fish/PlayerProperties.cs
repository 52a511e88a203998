/*
 * Shows one seat's gold and diamond balances at that seat's property position. For the local
 * player it also pops a "+N" tip when a balance rises. prevGold and prevDiamond hold the last
 * balance shown. They are seeded on enable from the single-mode or networked source and reset
 * without a tip when an event carries the init flag. Init must run before any change event,
 * because the handlers compare against playerInfo.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class PlayerProperties : MonoBehaviour
	{
        public GameObject iconGold;
        public GameObject iconDiamond;
        
        public Text Text_Gold;
        public Text Text_Diamond;
        public Text addGold;
        public Text addDiamond;

		private PlayerInfo playerInfo;
		private long prevGold;
		private long prevDiamond;
		private int relativeSeat;
		private Vector2 panelPos;

		void OnEnable()
		{
            if (Game.isSingleMode)
            {
				prevGold = HandlerPlayerProperty.inst.gold;
				prevDiamond = HandlerPlayerProperty.inst.diamond;
			}
			else
            {
				prevGold = Me.HandlerGetGold();
				prevDiamond = Me.HandlerGetDiamond();
			}
			EventCenter.Listen("gold_info_change", OnEventGoldChange);
			EventCenter.Listen("diamond_info_change", OnEventDiamondChange);

			EventCenter.Listen("screen_size_changed", OnScreenSizeChanged);
		}

		void OnDisable()
		{
			EventCenter.Ignore("gold_info_change", OnEventGoldChange);
			EventCenter.Ignore("diamond_info_change", OnEventDiamondChange);

			EventCenter.Ignore("screen_size_changed", OnScreenSizeChanged);
		}

		public void Init(PlayerInfo _playerInfo)
		{
			playerInfo = _playerInfo;
			OnScreenSizeChanged();
			Text_Gold.text = Utils.MoneyFormat(playerInfo.gold, 9);
            Text_Diamond.text = Utils.MoneyFormat(playerInfo.diamond, 9);
		}

		void OnScreenSizeChanged(params object[] args)
		{
			relativeSeat = Position.GetRelativeSeat(playerInfo.seatId);
			panelPos = Position.GetPropertyPositionUI(relativeSeat);
			this.transform.localPosition = panelPos;
		}
        
        public void OnEventGoldChange(params object[] arr)
		{
			// arr is [userId, gold, optional isInit]; values are parsed through ToString, so boxed
			// int or long both work.
			int userId = int.Parse(arr[0].ToString());
			long gold = long.Parse(arr[1].ToString());
            bool isInit = (arr.Length > 2 && ((bool)arr[2] == true));
			if (userId == playerInfo.userId)
            {
                if (isInit)
                {
                    prevGold = gold;
                }
                Text_Gold.text = Utils.MoneyFormat(gold, 9);
                // Only the local player keeps a baseline. Example: prevGold 1000 and new gold 1500
                // show "+500"; a drop just updates the baseline with no tip.
                if (userId == Me.userId)
                {
                    if (prevGold < gold)
                    {
                        TipAddGold(gold - prevGold);
                    }
                    prevGold = gold;
                }
            }
		}

		public void OnEventDiamondChange(params object[] arr)
		{
			int userId = int.Parse(arr[0].ToString());
			long diamond = long.Parse(arr[1].ToString());
            // Same layout and baseline rules as the gold handler.
            bool isInit = (arr.Length > 2 && ((bool)arr[2] == true));
			if (userId == playerInfo.userId)
			{
                if (isInit)
                {
                    prevDiamond = diamond;
                }
                Text_Diamond.text = Utils.MoneyFormat(diamond, 9);
                if (userId == Me.userId)
                {
                    if (prevDiamond < diamond)
                    {
                        TipAddDiamond(diamond - prevDiamond);
                    }
                    prevDiamond = diamond;
                }
            }
		}
        
        private void TipAddGold(long add)
        {
            iconGold.transform.localScale = Vector3.one;
            // Running actions are stopped and the scale reset first, so rapid gains restart the
            // pulse instead of stacking it.
            iconGold.gameObject.StopAllActions();
            iconGold.gameObject.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.1f, 1.2f, 1.2f),
                GAction.ScaleTo(0.1f, 1, 1)));
            Text_Gold.gameObject.StopAllActions();
            Text_Gold.gameObject.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.1f, 1.2f, 1.2f),
                GAction.ScaleTo(0.1f, 1, 1)));

            addGold.text = "+" + add;
            addGold.color = new Color(1, 1, 1, 0);
            // The tip starts fully transparent at a fixed spot. It fades in over 0.2 s while
            // rising 20 units over 0.5 s, holds 0.5 s, fades out in 0.1 s and hides.
            addGold.transform.localPosition = new Vector2(13.5f, 30f);
            addGold.gameObject.StopAllActions();
            addGold.gameObject.RunAction(GAction.Sequence(
                GAction.Show(),
                GAction.Spawn(
                    GAction.FadeTo(0.2f, 1),
                    GAction.MoveBy(0.5f, new Vector2(0, 20))
                ),
                GAction.DelayTime(0.5f),
                GAction.FadeTo(0.1f, 0),
                GAction.Hide()
            ));
        }

        private void TipAddDiamond(long add)
        {
            iconDiamond.transform.localScale = Vector3.one;
            iconDiamond.gameObject.StopAllActions();
            iconDiamond.gameObject.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.1f, 1.2f, 1.2f),
                GAction.ScaleTo(0.1f, 1, 1)));
            Text_Diamond.gameObject.StopAllActions();
            Text_Diamond.gameObject.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.1f, 1.2f, 1.2f),
                GAction.ScaleTo(0.1f, 1, 1)));

            addDiamond.text = "+" + add;
            addDiamond.color = new Color(1, 1, 1, 0);
            // Same animation as the gold tip, starting at the diamond row's height.
            addDiamond.transform.localPosition = new Vector2(13.5f, -6f);
            addDiamond.gameObject.StopAllActions();
            addDiamond.gameObject.RunAction(GAction.Sequence(
                GAction.Show(),
                GAction.Spawn(
                    GAction.FadeTo(0.2f, 1),
                    GAction.MoveBy(0.5f, new Vector2(0, 20))
                ),
                GAction.DelayTime(0.5f),
                GAction.FadeTo(0.1f, 0),
                GAction.Hide()
            ));
        }
    }
}
