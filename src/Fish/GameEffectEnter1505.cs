/*
 * Declares three private fields and adds no behaviour to GameEffectEnter.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1505 : GameEffectEnter
    {
        private FishView1505 fishView;
        private FishMask fishMask;
        private GameObject maskGo;

    }
}
