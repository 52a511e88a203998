/*
 * Counts gain up from zero on a TextMesh over 2.5 seconds, rounding the values in between so only
 * the top four digits move. At the end it writes the exact value and pops the text. During the
 * scale-up it adds the gold to the player's property when seatId is the local seat.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    public class GameEffectCarrierBallFloatNumber : MonoBehaviour 
    {
        private float floatNumberTime = 2.5f;
        public TextMesh text;

        [HideInInspector]
        public int gain = 0;
        private float timer = 0;
        private bool ending = false;
        private int tailLenth = 10000;
        public int seatId;

        private void Start () {
            // gain must be set before Start runs. For gain 123456 the step is 100, so at 61728 the
            // label shows 61700.
            var tempLength = gain.ToString().Length;
            if(tempLength > 4)
            {
                tailLenth = (int)Mathf.Pow (10, tempLength - 4);
            }else
            {
                tailLenth = 1;
            }
        }

        private void Update()
        {
            if(ending)
            {
                return;
            }

            if(timer >= floatNumberTime)
            {
                text.text = Utils.GetGainNumberString(gain);
                _NumberTextRollingEnd();
                ending = true;
                return;
            } 

            timer += Time.deltaTime;
            var alpha = timer / floatNumberTime;
            int value = (int)Mathf.Lerp(0,gain,alpha);

            //节省点性能
            value = value / tailLenth * tailLenth;
            text.text = Utils.GetGainNumberString(value);
        }

        private void _NumberTextRollingEnd()
        {
            text.gameObject.RunAction (
                GAction.Sequence(
                    GAction.ScaleBy(0, 2, 2, 1),
                    GAction.CallFunc(() => {
                        // Gold is credited only for the local seat, and only once, because ending
                        // stops any second call to _NumberTextRollingEnd.
                        if (seatId == Game.seatId) {
                            HandlerPlayerProperty.inst.AddGold (gain);
                        }
                    }),
                    GAction.ScaleBy(1f, 0.5f, 0.5f ,1)
                )
            );
        }
    }
}
