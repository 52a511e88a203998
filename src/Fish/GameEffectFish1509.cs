/*
 * Handles this boss's catch. When a catch success names this fish, it records the catcher's seat
 * and weapon. For the local player it also stores the box id from the event, or zero when the
 * event has no eighth entry. With coin scale 3 it announces the pig's death and shows a turntable
 * near the catcher's cannon. It then moves the fish view under this object, triggers the slot
 * event after two seconds and removes everything after five. Any other scale destroys the object
 * at once.
 */
using UnityEngine;

/// <summary>
/// 1509.金猪王
/// </summary>

namespace Fish
{
    public class GameEffectFish1509 : GameEffectBossBase
    {
        #region 注册时间

        private void OnEnable()
        {
            EventCenter.Listen("catch_success", OnEventCatchSuccess);
            EventCenter.Listen("fish_die", OnEventFishDie);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("catch_success", OnEventCatchSuccess);
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        #endregion

        private void Start()
        {
            Init();
        }

        private void Init()
        {
            // The view is looked up once on Start; if it is null, a warning is logged and a coin
            // scale 3 catch takes the immediate-destroy path.
            fishView = GameView.inst.GetFishByFishId(fishId) as FishView1509;
            if (fishView == null)
            {
                Debug.LogWarning("fishNode == null:" + fishId);
                return;
            }
        }
        private void OnEventCatchSuccess(params object[] arr)
        {
            int evtFishId = (int)arr[3];
            if (evtFishId != fishId) return;
            int coinScale = (int)arr[0];
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];
            if (seatId == Game.seatId)
            {
                if (arr.Length > 7)
                {
                    GoldenPig.inst.goldPigBoxId = (int)arr[7];
                }
                else
                {
                    GoldenPig.inst.goldPigBoxId = 0;

                }
            }
            if (coinScale == 3 && fishView != null)
            {
                EventCenter.Trigger("game_pig_die", fishId);
                TurntableEffect();
                fishView.gameObject.transform.SetParent(transform);
                fishView.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2f), GAction.CallFunc(delegate ()
                {
                    EventCenter.Trigger("game_pig_slot", seatId);
                }), GAction.DelayTime(3f), GAction.RemoveSelf()));
                Destroy(gameObject, 5);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        protected override void OnEventFishDie(params object[] arr)
        {
            int killFishId = (int)arr[0];
            int dieType = (int)arr[2];
        }
        #region private
        private void TurntableEffect()
        {
            GameObject turntableGo = Asset.LoadPrefab(transform, "effect", "gold_goldenpig_turntable");
            if (turntableGo == null) return;
            int relativeSeat = Position.GetRelativeSeat(seatId);
            Vector2 fishPos = Position.GetFirePositionUI(relativeSeat);
            // Relative seats above 2 place the turntable 135 units below their fire position and
            // the others 135 above; for example, relative seat 3 at y 300 gives y 165.
            int dir = relativeSeat > 2 ? -1 : 1;
            fishPos.y += dir * 135;
            turntableGo.transform.localPosition = fishPos;
            Destroy(turntableGo, 3f);
        }
        #endregion
    }
}
