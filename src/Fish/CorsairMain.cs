/*
 * Runs the board screen of a node-based boat game. Start binds 35 scene transforms to node slots
 * and asks the server for the map; the update event rebuilds node contents from
 * GameCorsairData.inst.map and places the boat. A move click sends a move request. The move event
 * either opens the compass, whose finish calls OnFinishCompass, or, for move type 3, skips it.
 * MoveToNext then animates the boat by move type and ends in DealNodeAction for the node at
 * data.pos. All positions, directions and rewards come from the shared data singleton, which
 * server events must fill before each handler reads it.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class CorsairMain : MonoBehaviour
    {
        public CorsairCompass corsairCompass;
        public Transform[] mapNodesGo;
        public GameObject boat;
        public Image boatImage;
        public Button moveBtn;

        public Sprite[] boatSprite;
        public Text counterText;
        public Text gainText;
        public Image dailyRewardSlider;
        public Text dailyRewardtext;
        public Sprite[] levelSprites;
        public Image levelImage;

        /// <summary>
        /// Reference to the shared singleton taken when the component is created; every handler
        /// reads the values the latest server event wrote there.
        /// </summary>
        GameCorsairData data = GameCorsairData.inst;
        /// <summary>
        /// Per-node slot holding the scene transform, the number parsed from its GameObject name,
        /// and the content code from the latest map; codes -1 and 1 spawn nothing.
        /// </summary>
        struct mapNode
        {
            public Transform tran;
            public int code;
            public int item;
        }
        /// <summary>
        /// Fixed at 35 slots; InitMapNodes and InitMap both loop exactly 35 times, so mapNodesGo
        /// and data.map need at least 35 entries or indexing throws.
        /// </summary>
        mapNode[] mapNodes = new mapNode[35];

        private void OnEnable()
        {
            // Each Listen here is undone in OnDisable with the same delegate, so a disabled board
            // stops reacting; both item events only refresh the counter.
            EventCenter.Listen("corsair_update_map", OnEventUpdateMap);
            EventCenter.Listen("corsair_move", OnEventMove);
            EventCenter.Listen("corsair_notify_daily_reward", OnEventDaily);
            EventCenter.Listen("corsair_item_change", OnEventItemChange);
            EventCenter.Listen("item_info_chg", OnEventItemChange);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("corsair_update_map", OnEventUpdateMap);
            EventCenter.Ignore("corsair_move", OnEventMove);
            EventCenter.Ignore("corsair_notify_daily_reward", OnEventDaily);
            EventCenter.Ignore("corsair_item_change", OnEventItemChange);
            EventCenter.Ignore("item_info_chg", OnEventItemChange);
        }

        void OnEventItemChange(params object[] arr) {
            // Shows the player's count of item 3559, the same item OnClickMove requires before it
            // sends a move.
            counterText.text = HandlerPlayerProperty.inst.GetItemCount(3559).ToString();
        }
        void Start()
        {
            // Node binding must come before the map request, because the reply handler indexes
            // mapNodes[...].tran.
            InitMapNodes();
            NetSender.CorsairUpdateMap();
            counterText.text = HandlerPlayerProperty.inst.GetItemCount(3559).ToString();
            // Paired with the music-end trigger in OnClickClose and in the shortage panel's second
            // button.
            EventCenter.Trigger("special_game_music_begin", "activity_free_coin_bgm");
        }

        void OnEventUpdateMap(params object[] arr)
        {
            // Content is rebuilt first so the later HideMapItem acts on the node's current child.
            InitMap();
            // Snaps the boat without animation using world position, while the move tweens work in
            // local positions.
            boat.transform.position = mapNodes[data.pos].tran.position;
            // 安置后打开地图游戏
            if (mapNodes[data.pos].item == 5 && !data.isOver)
            {
                OpenHuntingGame();
            }

            // Mission is 1-based: mission 1 picks levelSprites[0], so it must lie between 1 and
            // levelSprites.Length.
            levelImage.sprite = levelSprites[data.mission - 1];
            gainText.text = Utils.GetGainNumberString(data.totalGain);
            // The item on the node under the boat is scaled to zero; ShowMapItem restores it when
            // the boat leaves.
            HideMapItem(data.pos);
            DealButtonPos(data.pos);
        }

        /// <summary>
        /// Teleport moves (type 3) skip the compass and the counter refresh; other types refresh
        /// the counter and spin the compass, which returns through OnFinishCompass to MoveToNext.
        /// </summary>
        void OnEventMove(params object[] arr)
        {
            // model=3 瞬移
            if (data.moveType == 3)
            {
                MoveToNext();
                return;
            }
            counterText.text = HandlerPlayerProperty.inst.GetItemCount(3559).ToString();
            StartCompass(data.dir);
        }

        void OnEventDaily(params object[] arr)
        {
            // Used over total, for example 3 of 5 gives 0.6. A count above the total clamps to a
            // full bar while the text still reads, say, "7/5"; a zero total with nonzero uses
            // gives infinity, which the clamp also turns into 1.
            float amount = (float)data.dailyRewardDayUseCount / (float)data.dailyRewardTotalCount;
            if (amount > 1) {
                amount = 1;
            }
            dailyRewardSlider.fillAmount = amount;
            dailyRewardtext.text = data.dailyRewardDayUseCount + "/" + data.dailyRewardTotalCount;
        }

        void MoveToNext()
        {
            // Restores the item on the node being left (prePos), which HideMapItem shrank on
            // arrival. A move type outside 1 to 3 does nothing else, so the button stays hidden.
            ShowMapItem(data.prePos);
            switch (data.moveType)
            {
                case 1: MoveNormal(); break;
                case 2: MoveAcross(); break;
                case 3: MoveTransmit(); break;
            }
        }

        void MoveNormal()
        {
            BoatDirController();
            // One-second tween to the target node, then DealNodeAction. That method reads
            // data.pos, not nextPos, so the data must already hold the arrival position.
            boat.RunAction(GAction.Sequence(
                      GAction.MoveTo(1f, mapNodes[data.nextPos].tran.localPosition),
                       GAction.CallFunc(() => { DealNodeAction(); })));
        }

        /// <summary>
        /// Sails 100 units along dir away from the current node, jumps to a point 100 units short
        /// of the target along dir, then sails the last 100 units in. With dir (1,0), x grows by
        /// 100, the boat jumps to target minus (100,0), then moves +100 to land exactly on the
        /// target, taking two seconds in all.
        /// </summary>
        void MoveAcross()
        {
            BoatDirController();
            boat.RunAction(GAction.Sequence(
                GAction.MoveBy(1f, data.dir * 100),
                GAction.CallFunc(() => { boat.transform.localPosition = mapNodes[data.nextPos].tran.localPosition - (Vector3)data.dir * 100; }),
                GAction.MoveBy(1f, data.dir * 100),
                GAction.CallFunc(() => { DealNodeAction(); })
                ));
        }

        void MoveTransmit()
        {
            // This path hides the button itself; the other paths rely on OnClickMove having hidden
            // it already.
            moveBtn.gameObject.SetActive(false);
            // Shrinks the boat to zero over one second, relocates it while invisible, grows it
            // back, and only then resolves the node.
            boat.RunAction(GAction.Sequence(
                GAction.ScaleTo(1f, 0, 0),
                GAction.CallFunc(() => { boat.transform.localPosition = mapNodes[data.nextPos].tran.localPosition; }),
                GAction.ScaleTo(1f, 1, 1),
                GAction.CallFunc(() => { DealNodeAction(); })
                ));
        }

        void DealTransmitPos()
        {
            // Landing on a teleport node at once sends another move; OnClickMove waives the item
            // 3559 check on code 7 nodes, so this works with zero items.
            OnClickMove();
        }

        void BoatDirController()
        {
            // The sign of x chooses the mirror; x of exactly 0 keeps the previous flip. The y
            // checks cover every value, so one sprite is always set: y above 0 picks
            // boatSprite[1], otherwise boatSprite[0].
            if (data.dir.x > 0)
            {
                boatImage.transform.localScale = new Vector3(1, 1, 1);
            }
            if (data.dir.x < 0)
            {
                boatImage.transform.localScale = new Vector3(-1, 1, 1);
            }
            if (data.dir.y > 0)
            {
                boatImage.sprite = boatSprite[1];
            }
            if (data.dir.y <= 0)
            {
                boatImage.sprite = boatSprite[0];
            }
        }

        void DealNodeAction()
        {
            // Codes not listed here, such as -1 and 1, trigger no action, but the button, hiding
            // and placement steps below still run.
            switch (mapNodes[data.pos].item)
            {
                //金币
                case 2:
                case 3:
                case 4:
                    GetMoney();
                    break;
                //海盗
                case 5:
                    OpenHuntingGame();
                    break;
                //指南针
                case 6: GetCompass(); break;
                //传送门
                case 7: DealTransmitPos(); break;
                //终点
                case 8: ArriveDistination(); break;
                //道具 
                case 9: GetItem(); break;
            }
            // A teleport chains a new move request, so the button stays hidden there until that
            // move resolves.
            if (mapNodes[data.pos].item != 7) moveBtn.gameObject.SetActive(true);
            HideMapItem(data.pos);
            DealButtonPos(data.pos);
        }

        void HideMapItem(int index)
        {
            // Only child 0 is touched, which is the prefab InitMap spawned; a node with no child
            // returns early. Scaling instead of destroying lets ShowMapItem bring it back.
            if (mapNodes[index].tran.childCount == 0)
            {
                return;
            }
            mapNodes[index].tran.GetChild(0).gameObject.RunAction(GAction.Sequence(GAction.ScaleTo(1f, 0, 0)));
        }

        void ShowMapItem(int index)
        {
            if (mapNodes[index].tran.childCount == 0)
            {
                return;
            }
            mapNodes[index].tran.GetChild(0).gameObject.RunAction(GAction.Sequence(GAction.ScaleTo(1f, 1, 1)));
        }

        void DealButtonPos(int index)
        {
            // For indices 28 and up the button sits at (140,0); for all others it sits at (0,-80).
            if (index >= 28)
            {
                moveBtn.transform.localPosition = new Vector3(140, 0, 0);
                return;
            }
            moveBtn.transform.localPosition = new Vector3(0, -80, 0);
        }

        void GetCompass()
        {
            // The panel opens only when the server has filled rewardItems; an empty list shows
            // nothing.
            if (data.rewardItems.Count == 0)
            {
                return;
            }
            GetReward();

        }

        void GetMoney(){
            if (data.rewardItems.Count == 0)
            {
                return;
            }
            GetReward();        
        }

        void OpenHuntingGame() {
            Asset.LoadPrefab(transform, "ui_activity_corsair", "hunting_game");
        }

        void ArriveDistination()
        {
            // Builds the reward locally as one item 101 whose count comes from levelGains for the
            // 1-based mission, so mission 2 reads levelGains[1]. It then overwrites
            // data.rewardItems, shows the panel and requests a fresh map.
            MsgCommonItem item = new MsgCommonItem();
            item.itemId = 101;
            item.itemCount = data.levelGains[data.mission - 1];
            List<MsgCommonItem> itemList = new List<MsgCommonItem>();
            itemList.Add(item);
            data.rewardItems = itemList;
            GetReward();
            NetSender.CorsairUpdateMap();
        }

        void GetItem()
        {
            if (data.rewardItems.Count == 0)
            {
                return;
            }
            GetReward();
        }

        void GetReward()
        {
            CorsairReward rewardGo = Asset.LoadPrefab<CorsairReward>(transform, "ui_activity_corsair", "corsair_reward");
            // InitItem also credits every shown item to the player's properties.
            rewardGo.InitItem(data.rewardItems);

            // 地图最后一个点，显示可领取游戏大奖
            if (data.pos == 17)
            {
                // 奖池最后一档
                if (data.mission == 6)
                {
                    // GetComponentInChildren returns the first Button found in the panel's
                    // hierarchy, so its click opens a second, big-reward panel granting totalGain
                    // of item 101; that panel's button then opens the level panel.
                    rewardGo.GetComponentInChildren<Button>().onClick.AddListener(() =>
                    {
                        MsgCommonItem item = new MsgCommonItem();
                        item.itemId = 101;
                        item.itemCount = data.totalGain;
                        List<MsgCommonItem> itemList = new List<MsgCommonItem>();
                        itemList.Add(item);

                        CorsairReward reward = Asset.LoadPrefab<CorsairReward>(transform, "ui_activity_corsair", "corsair_reward");
                        reward.smallReward.SetActive(false);
                        reward.bigReward.SetActive(true);
                        // This InitItem call credits totalGain to the player through AddItem as
                        // well.
                        reward.InitItem(itemList);
                        reward.GetComponentInChildren<Button>().onClick.AddListener(() => {
                            OnClickOpenLevelPanel();
                        });
                    });
                }
                else
                {
                    // At node 17 on missions other than 6, the click goes straight to the level
                    // panel.
                    rewardGo.GetComponentInChildren<Button>().onClick.AddListener(() => {
                        OnClickOpenLevelPanel();
                    });
                }
            }
        }

        void InitMapNodes()
        {
            for (int i = 0; i < 35; i++)
            {
                mapNodes[i].tran = mapNodesGo[i];
                // Node GameObjects must be named with integers; int.Parse throws FormatException
                // on any other name.
                mapNodes[i].code = int.Parse(mapNodesGo[i].name);
            }
        }

        void InitMap()
        {
            // Each node's old child is destroyed and its code replaced. Prefabs are spawned under
            // the node transform for codes 2 to 9 and not for -1 or 1.
            int[] map = GameCorsairData.inst.map;
            for (int i = 0; i < 35; i++)
            {
                if (mapNodes[i].tran.childCount != 0)
                {
                    Destroy(mapNodes[i].tran.GetChild(0).gameObject);
                }
                int item = map[i];
                mapNodes[i].item = item;
                if (item != -1 && item != 1)
                {
                    string prefanName = "";
                    switch (item)
                    {
                        //金币小
                        case 2:
                            prefanName = "gold_small";
                            break;
                        //金币中
                        case 3:
                            prefanName = "gold_middle";
                            break;
                        //金币大
                        case 4:
                            prefanName = "gold_big";
                            break;
                        //海盗
                        case 5:
                            prefanName = "pirate";
                            break;
                        //指南针
                        case 6:
                            prefanName = "compass";
                            break;
                        //传送门
                        case 7:
                            prefanName = "teleport";
                            break;
                        case 8:
                            prefanName = "reward";
                            break;
                        case 9:
                            prefanName = "item";
                            break;
                    }
                    Asset.LoadPrefab(mapNodes[i].tran, "ui_activity_corsair", prefanName);
                }
            }
        }

        void StartCompass(Vector2 dir)
        {
            // MoveToNext runs only later, when OnFinishCompass is called.
            corsairCompass.gameObject.SetActive(true);
            corsairCompass.Init(dir);
        }

        public void OnFinishCompass()
        {
            MoveToNext();
        }

        public void OnClickMove()
        {
            // Requires at least one item 3559, except on a teleport node; otherwise it opens the
            // shortage panel and sends nothing.
            if (HandlerPlayerProperty.inst.GetItemCount(3559) <= 0 && mapNodes[data.pos].item != 7)
            {
                OnClickMessageItemPanel();
                return;
            }

            NetSender.CorsairMove();
            // Hiding the button blocks repeat requests until DealNodeAction shows it again.
            moveBtn.gameObject.SetActive(false);
            Audio.PlayEffect("window_show");
        }

        private void Update()
        {
            // Counts the shared daily timer down by frame time while it is zero or more; it can
            // end slightly below zero, for example 0.01 minus a 0.016 frame leaves -0.006, and
            // then it stops.
            if (data.dailyRewardLeftSeconds >= 0)
            {
                data.dailyRewardLeftSeconds -= Time.deltaTime;
            }
        }

        public void OnClickClose()
        {
            // Ends the music that Start began.
            EventCenter.Trigger("special_game_music_end", "activity_free_coin_bgm");
            Destroy(gameObject);
            Audio.PlayEffect("window_hide");
        }

        public void OnClickOpenLevelPanel()
        {
            Asset.LoadPrefab(transform, "ui_activity_corsair", "corsair_level");
            Audio.PlayEffect("window_show");
        }

        public void OnClickOpenDailyRewardPanel()
        {
            Asset.LoadPrefab(transform, "ui_activity_corsair", "corsair_treasure");
            Audio.PlayEffect("window_show");
        }

        public void OnClickOpenRulePanel()
        {
            GameObject rulePanel = Asset.LoadPrefab(transform, "ui_activity_corsair", "corsair_rule_game");
            // The rule panel's first Button destroys the panel.
            rulePanel.GetComponentInChildren<Button>().onClick.AddListener(()=>{
                Destroy(rulePanel);
            });
            Audio.PlayEffect("window_show");
        }

        public void OnClickMessageItemPanel()
        {
            GameObject messagePanel = Asset.LoadPrefab(transform, "ui_activity_corsair", "corsair_message_lessitem");
            // Expects at least two Buttons in hierarchy order: the first closes only this panel,
            // the second also ends the music and destroys the whole board.
            Button[] buttons = messagePanel.GetComponentsInChildren<Button>();
            buttons[0].onClick.AddListener(()=>{
                Audio.PlayEffect("window_hide");
                Destroy(messagePanel);
            });
            buttons[1].onClick.AddListener(()=>{
                Audio.PlayEffect("window_hide");
                EventCenter.Trigger("special_game_music_end", "activity_free_coin_bgm");
                Destroy(gameObject);
            });
            Audio.PlayEffect("window_show");
        }

    }
}
