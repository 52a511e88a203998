/*
 * Routes mini-game events. A start from another seat adds a logo, and the mermaid and chest events
 * open their popups. A card drop event either spawns a dropping card right away or remembers the
 * fish and seat until a boss_end event names that fish.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace Fish
{
    //小游戏总控制器
    public class MiniGameView : MonoBehaviour
    {
        private MermaidGame mermaidGame;
        private int fishId;
        private int dstSeatId;
        private void OnEnable()
        {
            EventCenter.Listen("start_mini_game", OnEventMiniGameStart);
            EventCenter.Listen("start_mermain_game", OnEventStartMermaidGame);
            EventCenter.Listen("start_open_chest", OnEventStartChestOpen);
            EventCenter.Listen("drop_mini_card", OnEventDropMiniGame);
            EventCenter.Listen("boss_end", OnEventBossEnd);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("start_mini_game", OnEventMiniGameStart);
            EventCenter.Ignore("start_mermain_game", OnEventStartMermaidGame);
            EventCenter.Ignore("start_open_chest", OnEventStartChestOpen);
            EventCenter.Ignore("drop_mini_card", OnEventDropMiniGame);
            EventCenter.Ignore("boss_end", OnEventBossEnd);
        }

        void OnEventMiniGameStart(object[] arr)
        {
            // The local player's start is handled by MiniGameCard, so only other seats get a logo
            // here.
            int startSeatId = (int)arr[0];
            if (startSeatId != Game.seatId)
            {
                var logo = Asset.LoadPrefab<MiniGameLogo>(transform, "ui_mini_game", "minigame_logo");
                logo.seatId = startSeatId;
            }
        }
        void OnEventStartChestOpen(object[] arr)
        {
            Audio.PlayEffect("phantom_chief_effect");
            UIPopup.Load<PhantomChief>("ui_mini_game", "phantom_chief");
        }
        //美人鱼游戏
        void OnEventStartMermaidGame(object[] arr)
        {
            Audio.PlayEffect("mermaid_effect");
            mermaidGame = UIPopup.Load<MermaidGame>("ui_mini_game", "mermaid");
        }

        void OnEventDropMiniGame(object[] arr)
        {
            // Layout: seat, fish position, fish id, and whether to show the drop now.
            int seatId = (int)arr[0];
            var fishPos = (Vector2)arr[1];
            var id = (int)arr[2];
            var isShowEff = (bool)arr[3];
            if (isShowEff)
            {
                var obj = Asset.LoadPrefab<MiniGameCardDrop>(transform, "ui_mini_game", "minigame_card");
                obj.ShowCardDrop(fishPos, seatId);
            }
            else
            {
                // Only one deferred drop is kept; a newer one overwrites it.
                fishId = id;
                dstSeatId = seatId;
            }
        }

        void OnEventBossEnd(object[] arr)
        {
            int id = (int)arr[0];
            // A zero id or zero seat counts as no pending drop. A match spawns the card at
            // Vector2.zero in this transform's local space.
            if(id != 0 && id == fishId && dstSeatId != 0)
            {
                var obj = Asset.LoadPrefab<MiniGameCardDrop>(transform, "ui_mini_game", "minigame_card");
                obj.ShowCardDrop(Vector2.zero, dstSeatId);
            }
        }
    }
}
