/*
 * Fills the three coin texts from the GoldenPig singleton's slot scores when game_pig_slot_end
 * fires, showing a question mark for any zero score. It then picks animation 2 for a doubled
 * score, otherwise animation 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GoldenPigSlotCoin : MonoBehaviour
    {
        public Animator ani;

        public Text coin1;
        
        public Text coin2;
    
        public Text coin3;
        
        void Start()
        {
        }

        void OnEnable()
        {
            EventCenter.Listen("game_pig_slot_end", OnEventShowGoldenPigSlotEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("game_pig_slot_end", OnEventShowGoldenPigSlotEnd);
        }

        private void OnEventShowGoldenPigSlotEnd(params object[] arr)
        {
            // Scores go through Utils.MoneyFormat with 9 as its second argument; slotScore must
            // hold at least three entries.
            coin1.text = GoldenPig.inst.slotScore[0] == 0 ? "?" : Utils.MoneyFormat(GoldenPig.inst.slotScore[0],9);
            coin2.text = GoldenPig.inst.slotScore[1] == 0 ? "?" : Utils.MoneyFormat(GoldenPig.inst.slotScore[1],9);
            coin3.text = GoldenPig.inst.slotScore[2] == 0 ? "?" : Utils.MoneyFormat(GoldenPig.inst.slotScore[2],9);

            if (GoldenPig.inst.slotScoreDouble == 2)
            {
                ani.SetInteger("aniType", 2);
            }
            else
            {
                ani.SetInteger("aniType", 1);
            }
        }
    }
}
