/*
 * Shows a floating "+gold" label at pt that pops in, rises and fades, then removes itself. All
 * work starts in Start, so seatId, pt and gold must be set before the first frame. The local
 * seat's amounts use a different font from other seats'.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectGoldNum : MonoBehaviour
    {
        const float COIN_SIZE = 56f;
        public Text gold_text;
        public Vector2 pt;
        public int seatId;
        public int gold;



        // Start is called before the first frame update
        void Start()
        {

            float maxTime = 0f;
            gold_text.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
            gold_text.transform.localPosition = new Vector2(pt.x, pt.y);
            gold_text.font = Asset.LoadFnt(seatId == Game.seatId ? "fnt01" : "fnt05", "fnt");
            gold_text.text = string.Format("+{0}", gold);



            // Rises 40 over 1 s while the scale pops 0.1 → 1.5 → 0.9 → 1 within 0.36 s, then rises
            // 10 more while fading out in 0.25 s.
            gold_text.gameObject.RunAction(
            GAction.Sequence(
                GAction.Spawn(
                    GAction.MoveBy(1f, new Vector2(0, 40)),
                     GAction.Sequence(
                        GAction.ScaleTo(0.12f, 1.5f, 1.5f, 1f),
                        GAction.ScaleTo(0.12f, 0.9f, 0.9f, 1f),
                        GAction.ScaleTo(0.12f, 1f, 1f, 1)
                        )
                        ),
                GAction.Spawn(
                    GAction.MoveBy(0.5f, new Vector2(0, 10)),
                    GAction.FadeTo(0.25f, 0)
                    ),
                GAction.RemoveSelf()

                ));

            // Destroys the object 2.2 s in, after the 1.5 s animation has finished.
            Destroy(gameObject, 2.2f + maxTime);
        }
    }
}
