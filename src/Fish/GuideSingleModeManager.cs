/*
 * Feeds the tutorial scene. Start schedules DealTrack for 65 seconds later, and each DealTrack
 * caches a new guide fish group in the single-mode fish manager and then reschedules itself. While
 * the static isRobotFire flag is set in single mode, Update makes seats 2 to 4 queue a bullet
 * locked on fish 3 every frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    
    public class GuideSingleModeManager : MonoBehaviour
    {
        [HideInInspector]
        public bool dieFish = false;
        [HideInInspector]
        public int fishStartId = 160;

        private float trackTime = 65.0f;

        public static bool isRobotFire = false;
        private void Start()
        {
            Invoke("DealTrack", trackTime);
            Debug.Log("GuideSingleModeManager.Start");
        }

        private void DealTrack()
        {
            Debug.Log("GuideSingleModeManager.DealTrack");
            // Doubles the start id on each run, so the first group uses 320, the next 640, and so
            // on.
            fishStartId += fishStartId;
            MsgTableInfo.Group group = new MsgTableInfo.Group();
            group.grpId = "group_guide";
            // The group's entry time is the elapsed server time plus one.
            group.enT = (int)Utils.GetServerTimeElapse(0.0) + 1;
            group.fishesStartId = this.fishStartId;
            group.died = new List<int>();
            Game.fishManagerSingleMode.Cache(group.grpId, group.fishesStartId, group.enT, group.died, 0.0);
            Invoke("DealTrack", trackTime);
        }

        private void RobotFire()
        {
            // Stops at the first empty seat, so an empty seat 2 also skips seats 3 and 4.
            for(int seatId = 2; seatId < 5; seatId ++)
            {
                PlayerInfo playerInfo = Game.players.Get(seatId);
                if (playerInfo == null)
                {
                    return;
                }
                int seatId1 = seatId;
                int bulletId = 0;
                bool isFury = false;
                int fishId = 3;
                playerInfo.lockFishId = 3;
                // A positive fishId makes GenBullet treat the shot as locked and retarget it.
                Game.bulletManager.Cache(seatId1, bulletId, isFury, playerInfo.curWeapon, fishId,
                    Position.Percent2ValueUI(0,0));
            }
        }

        private void Update()
        {
            if (isRobotFire && Game.isSingleMode)
            {
                RobotFire();
            }
        }
    }
}
