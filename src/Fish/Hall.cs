/*
 * Static lobby settings. SetActivity replaces the list of open activities and raises
 * show_right_node.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class Hall
    {
        public static string pearl_res = "peal";
        public static string notice_url = "";
        public static bool show_troy = false;
        public static List<string> activities = new List<string>();

        public static void SetActivity(MsgNewActivityUpdate msg)
        {
            // A message without an activity list keeps the current list and raises no event.
            if (msg.openNewAct != null)
            {
                Hall.activities = msg.openNewAct;
                EventCenter.Trigger("show_right_node");
            }
        }

    }
}
