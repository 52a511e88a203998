/*
 * Loads fish resource ids from the fishes config into groups and answers which movement style an
 * id has. Init splits the text on ']', turns each non-blank piece into a set of ids and stores the
 * sets in file order, so the first group is TurnAndRotate and the rest follow MoveType order.
 * Every query indexes those sets directly, so Init must run first and the file must supply enough
 * groups.
 */
using System.Collections.Generic;

namespace Fish
{
    public class FishType
    {
        /// <summary>
        /// Member order matches the group order in the config, which is how the index of a set maps
        /// to a style.
        /// </summary>
        public enum MoveType
        {
            TurnAndRotate,      // 转向转方向
            TurnNotRotate,      // 转向不转方向
            NotTurnNotRotate,   // 不转向不转方向
            NotTurnAndRotate,   // 不转向转方向
        }
        private static List<HashSet<int>>   fishResIds       = new List<HashSet<int>>();   // 鱼的类型列表，按 MoveType 顺序
        public static void Init()
        {
            fishResIds.Clear();
            string[]    strArray    = Asset.LoadText("fishes", "config").Split(']');
            foreach (string type in strArray)
            {
                if (string.IsNullOrWhiteSpace(type) == false)
                {
                    HashSet<int>    hashset    = new HashSet<int>();
                    // Splitting on the bracket, line breaks, commas and spaces leaves empty tokens
                    // that are skipped below; the piece "[1, 2" yields {1, 2}.
                    string[]    ids    = type.Split(new char[]{'\r', '\n', '[', ',', ' '});
                    if (ids.Length > 0)
                    {
                        foreach (string strFishResId in ids)
                        {
                            if (string.IsNullOrWhiteSpace(strFishResId) == false)
                            {
                                // A non-numeric token throws FormatException, which stops loading
                                // with only the earlier groups in the list.
                                int fishResId    = int.Parse(strFishResId);
                                hashset.Add(fishResId);
                            }
                        }
                        fishResIds.Add(hashset);
                    }
                }
            }
        }

        public static void Reload()
        {
            Init();
        }

        /*
            转向转方向
            转向不转方向
            不转向不转方向
            不转向转方向
        */
        public static MoveType GetMoveType(int fishResId)
        {
            // Sets are checked in order, so an id listed in several groups gets the earliest; an
            // id in none of the first three returns NotTurnAndRotate without the fourth set being
            // read.
            if (fishResIds[0].Contains(fishResId))
            {
                return MoveType.TurnAndRotate;
            }
            if (fishResIds[1].Contains(fishResId))
            {
                return MoveType.TurnNotRotate;
            }
            if (fishResIds[2].Contains(fishResId))
            {
                return MoveType.NotTurnNotRotate;
            }
            return MoveType.NotTurnAndRotate;
        }
        // 普通鱼
        public static bool IsNormalFish(int fishResId)
        {
            return fishResIds[0].Contains(fishResId);
        }
        // 鱼转向不转方向
        public static bool IsFishNotRotate(int fishResId)
        {
            return fishResIds[1].Contains(fishResId);
        }
        // 不转向不转方向
        public static bool IsFishNotTurnNotRotate(int fishResId)
        {
            return fishResIds[2].Contains(fishResId);
        }
        // 不转向转方向
        public static bool IsFishNotTurnAndRotate(int fishResId)
        {
            return fishResIds[3].Contains(fishResId);
        }
    }
}
