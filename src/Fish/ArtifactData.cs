/*
 * Static store for artifact data: config lists and descriptions keyed by int, the item list and
 * two addition values. It derives from MonoBehaviour but defines no Unity callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class ArtifactData : MonoBehaviour
    {

        public static Dictionary<int, List<string>> config = new Dictionary<int, List<string>>();
        public static List<MsgGetArtifactInfo.Item> items = new List<MsgGetArtifactInfo.Item>();

        public static Dictionary<int, string> desc = new Dictionary<int, string>();
        public static int reward_addition = 0;
        public static int buy_addition = 0;
    }
}
