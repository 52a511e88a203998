/*
 * Manages the avatar buttons of the other players around the table, indexed by relative seat minus
 * one. Tapping a button opens an info panel for that seat, and any touch on screen closes it. From
 * the open panel the local player can send an interactive item, and incoming interactions fly an
 * expression from one cannon to another. VIP level-ups from the network update the stored player
 * record.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class PlayerInfoDock : MonoBehaviour
    {
        public GameObject[] btns;
        public PlayerInfoPanel panel;

        private int panelSeat = 0;
        private TouchListener listener;

        private int relativeSeatMe;

        void Start()
        {
            // Seats 1 to 4 are checked so players already seated get their buttons as if they had
            // just entered.
            for (int s = 1; s <= 4; ++s)
            {
                var player = Game.players.Get(s);
                if (player != null)
                {
                    OnEventPlayerEnter(player);
                }
            }
            listener = new TouchListener();
            // Any touch begin hides the panel; the listener is removed in OnDestroy.
            listener.onTouchBegin += HidePanel;
            TouchEngine.Add(listener);

            relativeSeatMe = Position.GetRelativeSeat(Game.seatId);
        }

        void OnDestroy()
        {
            TouchEngine.Remove(listener);
        }

        void OnEnable()
        {
            EventCenter.Listen("player_enter", OnEventPlayerEnter);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
            EventCenter.Listen("table_smile", OnEventInteractive);
            NetCenter.Listen("game_vip_level_up", OnVipLevelUP);
        }

        void OnDisable()
        {
            EventCenter.Ignore("player_enter", OnEventPlayerEnter);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
            EventCenter.Ignore("table_smile", OnEventInteractive);
            NetCenter.Ignore("game_vip_level_up", OnVipLevelUP);
        }

        private void OnVipLevelUP(object obj)
        {
            // Reads result.userId and result.vipLevel. An unknown user is ignored, and a known
            // player's vipLv is later used by PlayerBattery when picking a fallback cannon.
            JObject result = (JObject)((JObject)obj).GetValue("result");
            long userId = (long)result.GetValue("userId");
            int vip = (int)result.GetValue("vipLevel");

            PlayerInfo player = Game.players.Get(userId);

            if (player != null)
            {
                player.vipLv = vip;
            }
        }

        void OnEventPlayerEnter(params object[] arr)
        {
            var p = (PlayerInfo)arr[0];
            if (p.userId != Me.userId)
            {
                int rs = Position.GetRelativeSeat(p.seatId);
                btns[rs - 1].SetActive(true);
            }
            else
            {
                //自己头像框的图片，有各自绑定显示，所以这里干掉
                int rs = Position.GetRelativeSeat(p.seatId);
                // The local player's own button is destroyed, which is why OnBtn returns early for
                // the local seat.
                GameObject.Destroy(btns[rs - 1]);
            }
        }

        void OnEventPlayerLeave(params object[] arr)
        {
            // arr[1] is the seat id; the panel closes if it was showing that seat.
            int seatId = (int)arr[1];
            int rs = Position.GetRelativeSeat(seatId);
            btns[rs - 1].SetActive(false);
            if (panelSeat == rs)
            {
                panelSeat = 0;
                panel.gameObject.SetActive(false);
            }
        }

        bool HidePanel(Vector2 ptUI)
        {
            panel.gameObject.SetActive(false);
            return false;
        }

        public void OnBtn(int relativeSeat)
        {
            // No panel opens for the local seat or for an empty seat.
            if (relativeSeat == Position.GetRelativeSeat(Game.seatId))
            {
                return;
            }
            int seatId = Position.GetSeatIdByRelativeSeat(relativeSeat);
            var player = Game.players.Get(seatId);
            if (player == null)
            {
                return;
            }
            panelSeat = relativeSeat;
            panel.gameObject.SetActive(true);
            panel.transform.localPosition = Position.GetSwingPositionUI(relativeSeat);
            panel.Set(player);
        }

        public void OnBtnDrop(int id)
        {
            // Ids above 11302 need 12000 gold, all others 3000. Example: id 11303 needs 12000.
            int goldNeed = id > 11302 ? 12000 : 3000;
            if (HandlerPlayerProperty.inst.gold < goldNeed)
            {
                string message = Config.Str("string_jinbibuzu");
                MessageTip2.Inst.Show(message, MessageTip2.MessageTypes.skill);
                return;
            }
            // The target is the seat whose panel was last opened.
            int seatId = Position.GetSeatIdByRelativeSeat(panelSeat);
            NetSender.SendInteractive(id, seatId);
        }

        void OnEventInteractive(params object[] arr)
        {
            // arr is [source seat, target seat, item id]. The prefab "expression_" + id flies
            // between the two cannons in 0.5 s, waits 1.2 s and removes itself.
            int srcSeatId = (int)arr[0];
            int dstSeatId = (int)arr[1];
            int id = (int)arr[2];
            var rs0 = Position.GetRelativeSeat(srcSeatId);
            var rs1 = Position.GetRelativeSeat(dstSeatId);
            var pos0 = Position.GetCannonPositionUI(rs0);
            var pos1 = Position.GetCannonPositionUI(rs1);
            var go = Asset.LoadPrefab(transform, "ui_game", "expression_" + id);
            go.transform.localPosition = pos0;
            go.RunAction(GAction.Sequence(GAction.MoveTo(0.5f, pos1), GAction.DelayTime(1.2f), GAction.RemoveSelf()));
        }
    }
}
