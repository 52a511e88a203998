/*
 * Builds the board for the current mission from MonopolyData on each successful map message
 * received while the map is enabled; enabling also sends a task notify request. A rebuild first
 * destroys the background, map and item children. It then loads the background and map prefabs
 * named in the mission config and places pointer, reward, conveyor and final-reward prefabs on
 * cells located by GetPt. Along the way it records the move type of pointer and conveyor cells in
 * mapMoveType. GetPt turns a 1-based cell index into a local position on a serpentine grid of
 * MonopolyData.row by MonopolyData.col cells, each 105 units apart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyMap : MonoBehaviour
    {
        public Transform bgRoot;
        public Transform mapRoot;
        public Transform itemRoot;
        public RectTransform content;
        
        /// <summary>
        /// Static map from cell index to move type: 10001 for pointer cells, 10004 for conveyor
        /// start cells. Dictionary.Add throws on a repeated key, so a cell must not be both.
        /// </summary>
        public static Dictionary<int, int> mapMoveType = new Dictionary<int, int>();

        void OnEnable()
        {
            EventCenter.Listen("evt_monopoly_map", OnEventMonopolyInitMap);
            NetSender.SendFishMsg("game", "monopoly_task_notify");
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_monopoly_map", OnEventMonopolyInitMap);
        }

        public void OnEventMonopolyInitMap(params object[] arr)
        {
            var msg = (MsgMonopolyMap) arr[0];
            // A nonzero code keeps the existing board.
            if (msg.code != 0)
            {
                return;
            }
            
            // Destroy takes effect at the end of the frame, so childCount stays constant during
            // these loops and every child is visited.
            if (bgRoot.childCount > 0)
            {
                for (int i = 0; i < bgRoot.childCount; i++)
                {
                    Destroy(bgRoot.GetChild(i).gameObject);
                }
            }

            if (mapRoot.childCount > 0)
            {
                for (int i = 0; i < mapRoot.childCount; i++)
                {
                    Destroy(mapRoot.GetChild(i).gameObject);
                }
            }

            int count = itemRoot.childCount;

            for (int i = 0; i < count; i++)
            {
                Destroy(itemRoot.GetChild(i).gameObject);
            }

            InitMap();
        }

        void Start()
        {
        }

        /// <summary>
        /// Writes a fixed sample board into MonopolyData: one pointer, ten reward cells, seven
        /// conveyors keyed by start cell, final cell 60, chess at cell 1 and mission 1.
        /// </summary>
        void InitFakeData()
        {
            MonopolyData.pointers = new int[] { 30 };
            MonopolyData.rewards = new int[]{ 5, 8, 18, 21, 28, 31, 39, 44, 55, 59 };

            Dictionary<int, int> trans = new Dictionary<int, int>();
            trans.Add(27, 8);
            trans.Add(59, 21);
            trans.Add(22, 43);
            trans.Add(35, 58);
            trans.Add(3, 25);
            trans.Add(12, 31);
            trans.Add(7, 16);

            MonopolyData.transfers = trans;

            MonopolyData.finalPos = 60;

            MonopolyData.chessIndex = 1;

            MonopolyData.missionId = 1;
        }

        void InitMap()
        {
            // Cleared first because the Add calls below would throw on keys left from the previous
            // build.
            mapMoveType.Clear();
            // Order matters only for drawing: later prefabs under itemRoot render above earlier
            // ones, so conveyors and the final reward sit over pointers and rewards.
            InitBg();

            InitPointers();

            InitReward();

            InitTransfer();

            InitFinalReward();
        }

        void InitBg()
        {
            //初始化背景

            Config.ConfigMonopoly mcfg = Config.GetConfigMonopoly(MonopolyData.missionId);

            Debug.Log("Assets/UI/Image/monopoly/" + mcfg.bg);

            Asset.LoadPrefab<Image>(bgRoot, "ui_monopoly", mcfg.bg);
            var map = Asset.LoadPrefab<Image>(mapRoot, "ui_monopoly", mcfg.map);
            // Sizes the scroll content to the loaded map image plus 100 units of extra height.
            content.sizeDelta = map.rectTransform.rect.size + new Vector2(0,100);
        }

        void InitChess()
        {
        }

        void InitPointers()
        {
            //初始化指针
            int[] pointers = MonopolyData.pointers;
            foreach (int i in pointers)
            {
                Vector2 pos = GetPt(i);
                var pointer = Asset.LoadPrefab(itemRoot, "ui_monopoly", "pointer");
                pointer.name = "pointer_" + i;
                pointer.transform.localPosition = pos;
                mapMoveType.Add(i, 10001);
            }
        }

        void InitTransfer()
        {
            //初始化传送带

            foreach (var keyVal in MonopolyData.transfers)
            {
                int firstIndex = keyVal.Key;
                Vector2 firstPos = GetPt(firstIndex);
                int secondIndex = keyVal.Value;
                Vector2 secondPos = GetPt(secondIndex);

                // The sign of the vertical difference picks the prefab. Rising conveyors use
                // transfer_up. Falling or level ones use a left or right prefab, chosen by
                // horizontal direction, with a sprite name from the mission config.
                float py = secondPos.y - firstPos.y;

                string path;
                string pathImage = "";

                if (py > 0)
                {
                    path = "transfer_up";
                }
                else
                {
                    if ((secondPos.x - firstPos.x) < 0)
                    {
                        path = "transfer_down_left";
                        pathImage = Config.GetConfigMonopoly(MonopolyData.missionId).transfer_left_image;
                    }
                    else
                    {
                        path = "transfer_down_right";
                        pathImage = Config.GetConfigMonopoly(MonopolyData.missionId).transfer_right_image;
                    }
                }

                GameObject ctObj = Asset.LoadPrefab(itemRoot, "ui_monopoly", path);

                // The sprite is set only for falling conveyors, so a level conveyor (py equal to
                // 0) keeps the prefab's default sprite.
                if (py < 0)
                {
                    ctObj.GetComponentInChildren<Image>().sprite = Asset.LoadSprite("atlas_monopoly", pathImage);
                }

                var op = secondPos - firstPos;

                float dis = UnityEngine.Vector2.Distance(firstPos, secondPos);

                // Anchors the prefab at the higher end: the end cell when rising, the start cell
                // otherwise.
                Vector2 pos = py > 0 ? secondPos : firstPos;

                ctObj.transform.localPosition = pos;
                if (py > 0)
                {
                    // Places the bottom icon dis−20 units back along the rotated up axis, toward
                    // the start cell.
                    ctObj.transform.Find("Icon_bottom").localPosition = new Vector2(0, -dis + 20);
                }

                // Local up points from the lower cell toward the higher one in both branches,
                // matching the anchor above.
                if (py > 0)
                {
                    ctObj.transform.up = op;
                }
                else
                {
                    ctObj.transform.up = -op;
                }

                // Length in cells; e.g. a distance of 315 gives 3. Rising conveyors stretch only
                // along y, while falling ones scale uniformly from the prefab's own scale.
                float height = dis / 105;

                Transform trans = ctObj.transform.Find("scale_root");

                if (py > 0)
                {
                    trans.localScale = new Vector3(1, height, 1);
                }
                else
                {
                    trans.localScale *= height;
                }

                // Only the start cell of each conveyor is recorded, keyed the same way as
                // MonopolyData.transfers.
                mapMoveType.Add(keyVal.Key, 10004);
            }
        }

        void InitFinalReward()
        {
            int index = MonopolyData.finalPos;
            Vector2 pos = GetPt(index);

            var finalReward = Asset.LoadPrefab(itemRoot, "ui_monopoly", "final_reward");

            finalReward.transform.localPosition = pos;
        }

        void InitReward()
        {
            int[] rewards = MonopolyData.rewards;

            foreach (int i in rewards)
            {
                Vector2 pos = GetPt(i);
                var reward = Asset.LoadPrefab(itemRoot, "ui_monopoly", "reward");

                Image image = reward.GetComponentInChildren<Image>();

                if (image != null)
                {
                    // Every reward cell gets the same gift sprite from the current mission's
                    // config.
                    string name = Config.GetConfigMonopoly(MonopolyData.missionId).gift_image;
                    
                    image.sprite = Asset.LoadSprite("atlas_monopoly", name);
                }

                reward.transform.localPosition = pos;
            }
        }

        /// <summary>
        /// Rows run bottom to top, and odd rows are reversed to make a serpentine path. With col 10
        /// and row 6, index 12 becomes 0-based 11, which is row 1 and column 1, flipped to 8,
        /// giving (367.5, -157.5). Index 0 is the start square one cell left of cell 1: (-577.5,
        /// -262.5).
        /// </summary>
        public Vector2 GetPt(int index)
        {
            int xlen = 105;
            int ylen = 105;

            int row = MonopolyData.row;
            int col = MonopolyData.col;

            index = index - 1;

            if (index == -1)
            {
                float palaX = -(col - ((col - 1) * 0.5f)) * xlen;
                float createY = (1 - row) * 0.5f * ylen;
                return new Vector2(palaX, createY);
            }
            else
            {
                int pinds = index / col;
                int prodinds = index % col;

                if (pinds % 2 != 0)
                {
                    prodinds = (col - 1) - prodinds;
                }

                float posX = ((prodinds) - col * 0.5f) * xlen + 0.5f * xlen;
                float posY = ((pinds) - row * 0.5f) * ylen + 0.5f * ylen;
                return new Vector2(posX, posY);
            }
        }

        public void OnClickClose()
        {
            Destroy(gameObject);
        }
    }

}
