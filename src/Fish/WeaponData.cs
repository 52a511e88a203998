/*
 * A shared weapon instance records data from game 28 messages. SetWeaponData copies the charge gun
 * id into the instance and replaces the static rare-gun list and dictionary with the message's
 * collections. Messages for other games change nothing.
 */
using System.Collections.Generic;

namespace Fish
{
    //不要删除作用在Excel配置表里
    public class Weapon
    {
        public static Weapon inst = new Weapon();

        //--------------------------------------------------

        public static Weapon Inst
        {
            get
            {
                // inst is assigned when the type initializes, so this branch runs only if inst has
                // been set to null.
                if (inst == null)
                {
                    inst = new Weapon();
                }
                return inst;
            }
        }

        public int gunCrgId;
        public bool isShowForgeGuide;
        public List<int> _unLockList = new List<int>();
        public static List<int> rareGunLists = new List<int>();
        public static Dictionary<string, int> rareGunDict = new Dictionary<string, int>();
        public static List<int> ShowGunList = new List<int>();

        public void SetWeaponData(MsgGameData msg)
        {
            if (msg.gameId == 28)
            {
                gunCrgId = msg.gdata.gunCrgId;
                // Both static collections are replaced rather than merged, so entries from earlier
                // messages are dropped.
                rareGunLists = msg.gdata.rareGunLists;
                rareGunDict = msg.gdata.rareGunDict;
            }
        }
    }
}
