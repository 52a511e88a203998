/*
 * Runs the golden pig sequence on screen from events and the GoldenPig singleton's state. Two
 * seconds after start it restores the title or arrival from goldPigState. game_pig_die records
 * where the pig fish was, and game_pig_slot then spawns the slot popup at that spot for the given
 * seat. game_pig_slot_end opens the lucky popup five seconds later for the local seat. Disabling
 * the view sets the state to -1 and clears inGoldenPig.
 */
using UnityEngine;

namespace Fish
{
    public class GoldenPigView : MonoBehaviour
    {
        private Vector2 fishPos;

        private int seatId;
        void Start()
        {
            Invoke("ShowPanel", 2f);
        }

        private void ShowPanel()
        {
            // A negative state shows the title only when inGoldenPig is set.
            if (GoldenPig.inst.goldPigState < 0)
            {
                if (GoldenPig.inst.inGoldenPig)
                {
                    EventCenter.Trigger("EVT_TASK_TITLE_SHOW", "ui_golden_pig", "pig_title");
                }
            }
            else
            {
                // State 0 hides the title, 1 replays the arrival as a game_pig_ready event would,
                // and 2 shows the title; any other value does nothing.
                switch (GoldenPig.inst.goldPigState)
                {
                    case 0:
                        EventCenter.Trigger("pig_hide_title");
                        EventCenter.Trigger("EVT_TASK_TITLE_HIDE", "ui_golden_pig", "pig_title");
                        break;
                    case 1:
                        OnEventGoldenPigStart();
                        break;
                    case 2:
                        EventCenter.Trigger("EVT_TASK_TITLE_SHOW", "ui_golden_pig", "pig_title");
                        break;
                }
            }
        }
    
        void OnEnable()
        {
            EventCenter.Listen("game_pig_ready", OnEventGoldenPigStart);
            EventCenter.Listen("game_pig_intro", OnEventShowGoldenPigIntro);
            EventCenter.Listen("game_pig_slot", OnEventShowGoldenPigSlot);
            EventCenter.Listen("game_pig_slot_end", OnEventShowGoldenPigSlotEnd);
            EventCenter.Listen("game_pig_die",OnEventShowGoldenPigDie);
        }

        void OnDisable()
        {
            GoldenPig.inst.goldPigState = -1;
            GoldenPig.inst.inGoldenPig = false;
            EventCenter.Ignore("game_pig_ready", OnEventGoldenPigStart);
            EventCenter.Ignore("game_pig_intro", OnEventShowGoldenPigIntro);
            EventCenter.Ignore("game_pig_slot", OnEventShowGoldenPigSlot);
            EventCenter.Ignore("game_pig_slot_end", OnEventShowGoldenPigSlotEnd);
            EventCenter.Ignore("game_pig_die",OnEventShowGoldenPigDie);
        }

        private void OnEventGoldenPigStart(params object[] arr)
        {
            Asset.LoadPrefab<GoldenPigComing>(transform, "ui_golden_pig", "pig_coming");
            EventCenter.Trigger("EVT_TASK_TITLE_SHOW", "ui_golden_pig", "pig_title");
        }

        private void OnEventShowGoldenPigIntro(params object[] arr)
        {
            Asset.LoadPrefab(transform, "ui_golden_pig", "pig_intro");
        }

        private void OnEventShowGoldenPigSlot(params object[] arr)
        {
            // 展示转轮
            seatId = (int)arr[0];
            // Both branches start the slot at fishPos, so game_pig_die must come before
            // game_pig_slot; otherwise the last recorded position is used, which starts as (0,0).
            if (seatId == Game.seatId)
            {
                var slot = Asset.LoadPrefab<GoldenPigSlot>(transform, "ui_golden_pig","pig_slot");
                slot.transform.localPosition = fishPos;
                slot.SetSeatId(seatId);
                // The local slot lights up, then moves to (0,50) over 0.66 seconds while switching
                // to animation 1. After another second it switches to light 2.
                slot.gameObject.RunAction(GAction.Sequence(GAction.CallFunc(()=>
                {
                    slot.ShowLight(1);
                }), GAction.Spawn(GAction.MoveTo(0.66f, new Vector3(0f,50f,0)),GAction.CallFunc(()=>
                {
                    slot.SetAnimationType(1);
                })), GAction.DelayTime(1f), GAction.CallFunc(()=>
                {
                    slot.ShowLight(2);
                })));
            }
            else
            {
                var relSeat = Position.GetRelativeSeat(seatId);
                var pos = Position.GetBatteryPositionUI(relSeat);
                // Relative seats 2 or lower move the target 200 up from the battery position;
                // other seats move it 200 down.
                if (relSeat <= 2)
                {
                    pos.y += 200;
                }
                else
                {
                    pos.y -= 200;
                }
                
                var dis = Vector2.Distance(fishPos, pos);
                // Travel keeps a speed of 568 units per second after a one-second pause: a
                // distance of 1136 takes 2 seconds.
                var time = dis / 568;
                var slot = Asset.LoadPrefab<GoldenPigSlot>(transform, "ui_golden_pig","pig_slot");
                slot.transform.localPosition = fishPos;
                slot.SetSeatId(seatId);
                slot.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1f),GAction.MoveTo(time, pos), GAction.CallFunc(()=>
                {
                    slot.SetAnimationType(6);
                })));
            }
        }

        private void OnEventShowGoldenPigDie(params object[] arr)
        {
            var fishIndex = (int)arr[0];
            // The position is kept for the next game_pig_slot event.
            fishPos = GameView.inst.GetFishPosUI(fishIndex);
        }

        private void OnEventShowGoldenPigSlotEnd(params object[] arr)
        {
            // seatId holds the seat from the latest game_pig_slot event, so only the local
            // player's draw opens the lucky popup.
            if (seatId == Game.seatId)
            {
                Invoke("ShowLucky", 5f);
            }
        }

        private void ShowLucky()
        {
            Asset.LoadPrefab<GoldenPigLucky>(transform, "ui_golden_pig","pig_lucky");
        }
    }
}
