/*
 * Keeps two integers on a Unity component; InitData overwrites both from its arguments, with
 * diceNum holding the count.
 */
using UnityEngine;

namespace Fish
{
    // 魔兽免费金币轮盘的入口数据: 次数和底注, 由界面(Lua)读取
    public class WarcraftFreeCoinRouletteSetData : MonoBehaviour
    {
        public int diceNum;
        public int baseChip;

        public void InitData(int diceNum, int baseChip)
        {
            this.diceNum = diceNum;
            this.baseChip = baseChip;
        }
    }
}
