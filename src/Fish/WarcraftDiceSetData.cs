/*
 * Keeps two integers on a Unity component; Init overwrites both from its arguments without
 * checking them.
 */
using UnityEngine;

namespace Fish
{
    // 魔兽骰子全屏玩法的入口数据: 骰子数和底注, 由界面(Lua)读取
    public class WarcraftDiceSetData : MonoBehaviour
    {
        public int diceNum;
        public int baseChip;

        public void Init(int diceNum, int baseChip)
        {
            this.diceNum = diceNum;
            this.baseChip = baseChip;
        }
    }
}
