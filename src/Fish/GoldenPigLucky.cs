/*
 * Popup for the golden pig slot's chip reward from the GoldenPig singleton: it plays a win sound,
 * opens the settle box and destroys itself after six seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GoldenPigLucky : MonoBehaviour
    {
        public Text textPool;

        void Start()
        {
            Destroy(gameObject, 6);
            textPool.text = Utils.GetGainNumberString(GoldenPig.inst.slotRewardChip);
            Audio.PlayEffect("bigwin");
            GameEffectSettleBox.GetSettleBox(GoldenPig.inst.goldPigBoxId, GoldenPig.inst.goldPigEvtId);
        }
    }
}
