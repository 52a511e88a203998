/*
 * On start, plays the arrival sound and shows one of three lottery pool values, chosen by the
 * first five digits of the room id; any other room leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GoldenPigComing : MonoBehaviour
    {
        public Text textPool;
        void Start()
        {
            Audio.PlayEffect("golden_pig_coming");
            // Substring requires a room id of at least five characters.
            var temp = Game.roomId.ToString().Substring(0, 5);
            if (temp=="28002")
            {
                textPool.text = Utils.GetGainNumberString(long.Parse(GoldenPig.inst.coLotteryPool[0]));
            }
            else if (temp == "28003")
            {
                textPool.text = Utils.GetGainNumberString(long.Parse(GoldenPig.inst.coLotteryPool[1]));
            }
            else if (temp == "28005")
            {
                textPool.text = Utils.GetGainNumberString(long.Parse(GoldenPig.inst.coLotteryPool[2]));
            }

        }
    }
}
