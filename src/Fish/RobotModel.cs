/*
 * Tracks robot players by user id together with the user hosting them. Init registers the network
 * and player handlers, and Release removes them and clears the table. Robot info messages create
 * entries and set the host. Fire, stop and skill messages go to the matching Robot. Player enter
 * and leave events mark robot players or tear down their seat state. The test methods feed
 * hard-coded JSON into the same handlers or through TEST_MSG.
 */
namespace Fish {
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;
    using UnityEngine;

    public class RobotModel : MsgBase {
        public static RobotModel Inst {
            get {
                if (_inst == null) {
                    _inst = new RobotModel();
                }
                return _inst;
            }
        }

        private static RobotModel _inst = null;

        /// <summary>
        /// Static, so it is shared by every instance and survives until Release clears it.
        /// </summary>
        private static Dictionary<long, Robot> allRobots = new Dictionary<long, Robot>();

        /// <summary>
        /// Any value below 5, negatives included, is treated as a seat and mapped to that player's
        /// user id; larger values are used as user ids directly. The result is true only for a
        /// known robot whose host is the local user.
        /// </summary>
        public static bool isMyRobot(int seatIdOrUseId) {
            long uid = seatIdOrUseId;
            //如果是座位号
            if (seatIdOrUseId < 5) {
                var playInfo = Game.players.Get(seatIdOrUseId);
                if (playInfo == null){
                    return false;
                }
                uid = playInfo.userId;
            }
            allRobots.TryGetValue(uid, out var robot);
            if (robot == null){
                return false;
            }
            if (robot.hostUserId == Me.userId){
                return true;
            }
            return false;
        }

        public void Init() {
            NetCenter.Listen(RobotEvent.MSG_ROBOT_FIRE, OnRobotFire);
            NetCenter.Listen(RobotEvent.MSG_ROBOT_FIRE_STOP, OnRobotFireStop);
            NetCenter.Listen(RobotEvent.MSG_ROBOT_SKILL_USE, OnRobotUseSkill);
            NetCenter.Listen(RobotEvent.MSG_ROBOT_INFO, OnRobotInfo);

            EventCenter.Listen("player_enter", OnEvtPlayerEnter);
            EventCenter.Listen("player_leave", OnPlayerLeave);
        }

        public void Release() {
            NetCenter.Ignore(RobotEvent.MSG_ROBOT_FIRE, OnRobotFire);
            NetCenter.Ignore(RobotEvent.MSG_ROBOT_FIRE_STOP, OnRobotFireStop);
            NetCenter.Ignore(RobotEvent.MSG_ROBOT_SKILL_USE, OnRobotUseSkill);
            NetCenter.Ignore(RobotEvent.MSG_ROBOT_INFO, OnRobotInfo);

            EventCenter.Ignore("player_leave", OnPlayerLeave);
            EventCenter.Ignore("player_enter", OnEvtPlayerEnter);

            allRobots.Clear();
        }

        /// <summary>
        /// Marks a player that enters after its robot info has arrived; OnRobotInfo covers players
        /// already seated.
        /// </summary>
        private void OnEvtPlayerEnter(params object[] arr) {
            PlayerInfo playerInfo = (PlayerInfo)arr[0];
            if (allRobots.ContainsKey(playerInfo.userId)) {
                playerInfo.isRobot = true;
            }
        }

        private void OnPlayerLeave(params object[] arr) {
            if (arr.Length == 0) {
                return;
            }

            // The argument must be a boxed int. The leaving robot's bullets, lock state and lock
            // effect are cleared for its seat before its entry is removed.
            int uid = (int)arr[0];
            if (allRobots.ContainsKey(uid)) {
                allRobots.TryGetValue(uid, out var robot);
                Game.bulletManager.Reset(robot.seatId);
                EventCenter.Trigger("set_lock_stat", robot.seatId, false, false);
                GameEffect.inst.UnLockEffect(robot.seatId);
                allRobots.Remove(uid);
            }
        }

        /// <summary>
        /// The result carries the host userId and a robot_info array of robot_id and seat_id
        /// entries. Each robot gets that host.
        /// </summary>
        private void OnRobotInfo(object obj) {
            JObject data = (JObject)((JObject)obj).GetValue("result");
            long hustUserId = Long(data, "userId");
            JArray arr = (JArray)data.GetValue("robot_info");
            for (int i = 0; i < arr.Count; i++) {
                JObject info = (JObject)arr[i];
                long robotId = Long(info, "robot_id");
                int seatId = Int(info, "seat_id");
                // A robot already known keeps the seat it was created with; only its host is
                // updated.
                if (!allRobots.ContainsKey(robotId)) {
                    Robot newRobot = new Robot(robotId, seatId);
                    allRobots.Add(robotId, newRobot);
                }
                allRobots.TryGetValue(robotId, out var robot);
                var player = Game.players.Get(robotId);
                if (player != null) {
                    player.isRobot = true;
                }
                robot.hostUserId = hustUserId;
            }
        }

        private void OnRobotFire(object obj) {
            JObject data = (JObject)((JObject)obj).GetValue("result");
            int fireType = Int(data, "fire_type");
            int fireInterval = Int(data, "fire_interval");
            long userId = Long(data, "userId");
            if (!allRobots.ContainsKey(userId)) {
                return;
            }
            allRobots.TryGetValue(userId, out var robot);
            robot.Fire(fireType, fireInterval);
        }

        private void OnRobotFireStop(object obj) {
            JObject data = (JObject)((JObject)obj).GetValue("result");
            long userId = Long(data, "userId");
            if (!allRobots.ContainsKey(userId)) {
                return;
            }
            allRobots.TryGetValue(userId, out var robot);
            robot.FireStop();
        }

        private void OnRobotUseSkill(object obj) {
            JObject data = (JObject)((JObject)obj).GetValue("result");
            long userId = Long(data, "userId");
            if (!allRobots.ContainsKey(userId)) {
                return;
            }
            int skillId = Int(data, "skill_type");
            allRobots.TryGetValue(userId, out var robot);
            robot.UseSkill(skillId);
        }
        public void RobotSit() {
        }
        /// <summary>
        /// Calls OnRobotFire directly, without the network. It acts only if the embedded userId is
        /// already a known robot.
        /// </summary>
        public void RobotFire() {
            var obj = JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_fire_msg\",\"gameId\":28,\"userId\":10476,\"fire_type\":1,\"fire_interval\":15}}");
            OnRobotFire(obj);
        }
        public void RobotFireStop() {
            Debug.LogError("RobotFireStop");
            var obj = JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_stop_msg\",\"gameId\":28,\"userId\":10476}}");
            OnRobotFireStop(obj);
        }

        public void RobotUseLock() {
            var obj = JObject.Parse("{\"cmd\":\"focus_use\",\"result\":{\"gameId\":28,\"seatId\":1,\"useDmd\":0,\"reason\":0}}");
            Debug.LogError($"RobotUseSkill {obj}");
            EventCenter.Trigger("TEST_MSG", obj);
        }

        /// <summary>
        /// Sends two TEST_MSG events in order: a bomb use for seat 1, then a robot skill message.
        /// </summary>
        public void RobotUseBomb() {
            var obj = JObject.Parse("{\"cmd\":\"nbomb_use\",\"result\":{\"gameId\":28,\"seatId\":1,\"useDmd\":0}}");
            EventCenter.Trigger("TEST_MSG", obj);
            obj = JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_skill_msg\",\"gameId\":28,\"userId\":10476,\"skill_type\":5110}}");
            EventCenter.Trigger("TEST_MSG", obj);
        }

        public void RobotUseLaser() {
            var obj = JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_skill_msg\",\"gameId\":28,\"userId\":10476,\"skill_type\":5110}}");
            EventCenter.Trigger("TEST_MSG", obj);
        }
    }
}
