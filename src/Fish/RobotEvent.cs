/*
 * Holds string keys: four MSG_ server message names that RobotModel listens for, and two EVT_
 * event names.
 */
namespace Fish {
    public class RobotEvent {
        public static string MSG_ROBOT_INFO = "game_send_robot_info";
        public static string MSG_ROBOT_FIRE = "game_send_robot_fire_msg";
        public static string MSG_ROBOT_FIRE_STOP = "game_send_robot_stop_msg";
        public static string MSG_ROBOT_SKILL_USE = "game_send_robot_skill_msg";

        public static string EVT_ROBOT_FIRE_VERIFY = "EVT_ROBOT_FIRE_VERIFY";
        public static string EVT_ROBOT_LASER_HIT_FISH = "EVT_ROBOT_LASER_HIT_FISH";
    }
}
