/*
 * Manages the UI for one seat. While the seat is empty it shows a waiting panel, placed by
 * relative seat. On "player_enter" for its seatId it loads the battery and property widgets, using
 * the arena variant for other players in the arena, and removes the waiting panel. The local
 * player outside the arena also gets the multiple and skill-weapon widgets. On "player_leave" it
 * destroys all children, restores the waiting panel and resets that seat's bullets. Start replays
 * entry for players already in seats 1 to 4.
 */
using UnityEngine;


namespace Fish
{
    public class Player : MonoBehaviour
    {
        public int seatId;
        /// <summary>
        /// Set by InitWaitingPanel. After Destroy, Unity's overloaded null check treats it as null,
        /// so later checks skip it.
        /// </summary>
        GameObject wattingPanelGo;

        void OnEnable()
        {
            EventCenter.Listen("player_enter", OnEventPlayerEnter);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
            EventCenter.Listen("screen_size_changed", OnScreenSizeChanged);
        }

        void OnDisable()
        {
            EventCenter.Ignore("player_enter", OnEventPlayerEnter);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
            EventCenter.Ignore("screen_size_changed", OnScreenSizeChanged);
        }

        void Start()
        {
            InitWaitingPanel();
            // Players who entered before this component existed raised no event it could hear, so
            // their entry is replayed by calling the handler directly.
            for (int i = 1; i <= 4; ++i)
            {
                PlayerInfo info = Game.players.Get(i);
                if (info != null)
                    OnEventPlayerEnter(info);
            }
        }

        void OnEventPlayerEnter(params object[] arr)
        {
            // The enter payload must carry a PlayerInfo at arr[0], and the leave payload an int
            // seat id at arr[1]. Any other shape throws on the cast.
            PlayerInfo info = (PlayerInfo)arr[0];
            if (info.seatId == this.seatId)
            {
                Asset.LoadPrefab<PlayerBattery>(this.transform, "ui_player", "player_battery").Init(info);
                if (Arena.inArena && info.userId != Me.userId)
                {
                    Asset.LoadPrefab<ArenaPlayerProperties>(transform, "ui_arena", "arena_property").Init(info);
                }
                else
                {
                    Asset.LoadPrefab<PlayerProperties>(transform, "ui_player", "player_property").Init(info);
                }
                if (wattingPanelGo != null)
                {
                    GameObject.Destroy(wattingPanelGo);
                }
                if (info.userId == Me.userId && !Arena.inArena)
                {
                    Asset.LoadPrefab(this.transform, "ui_player", "player_multiple");
                    Asset.LoadPrefab(this.transform, "ui_player", "player_skill_weapon");
                }
            }
        }

        void OnEventPlayerLeave(params object[] arr)
        {
            int seatId = (int)arr[1];
            if (seatId == this.seatId)
            {
                // Every child is destroyed, including the seated player's widgets and any waiting
                // panel. Iterating from the end keeps the indexes valid while destroying.
                for (int i = transform.childCount - 1; i >= 0; --i)
                {
                    GameObject.Destroy(transform.GetChild(i).gameObject);
                }
                InitWaitingPanel();

                // Bullets are reset for this seat only, after its UI is rebuilt as empty.
                Game.bulletManager.Reset(seatId);
            }
        }

        void InitWaitingPanel()
        {
            wattingPanelGo = Asset.LoadPrefab(transform, "ui_player", "player_waitting_panel");
            OnScreenSizeChanged();
        }

        void OnScreenSizeChanged(params object[] args)
        {
            // Seat ids are mapped to a relative seat before lookup, so the panel position follows
            // the local view. It is recomputed on every screen size change and whenever the panel
            // is created.
            int relativeIndex = Position.GetRelativeSeat(seatId);
            Vector2 wattingPos = Position.GetWaittiongPanelPositionUI(relativeIndex);

            Debug.LogWarningFormat("wattingPanelGo seat={0}, x={1}, y={2}", relativeIndex, wattingPos.x, wattingPos.y);
            // A destroyed or unset panel tests false here, so nothing is moved while the seat is
            // occupied.
            if (wattingPanelGo)
            {
                wattingPanelGo.transform.localPosition = Position.GetWaittiongPanelPositionUI(relativeIndex);
            }
        }
    }
}
