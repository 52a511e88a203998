/*
 * Shows the boss-coming banner centred at half the UI width and height. The image flashes between
 * 0.5 and full alpha three times at 0.2 s per fade, holds for 0.5 s, then fades out over 0.5 s.
 * The object destroys itself after 2.2 s in all.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class GameEffectBossComing : MonoBehaviour
    {
        public Image img;

        // Start is called before the first frame update
        
        void Start()
        {
            transform.localPosition = new Vector2(Position.uiWidth * 0.5f, Position.uiHeight * 0.5f);

            // 执行“闪烁”、“淡出”动画，最后销毁
            img.gameObject.RunAction(GAction.Sequence(
                GAction.FadeTo(0.2f, 0.5f),
                GAction.FadeTo(0.2f, 1.0f),
                GAction.FadeTo(0.2f, 0.5f),
                GAction.FadeTo(0.2f, 1.0f),
                GAction.FadeTo(0.2f, 0.5f),
                GAction.FadeTo(0.2f, 1.0f),
                GAction.DelayTime(0.5f),
                GAction.FadeTo(0.5f, 0),
                GAction.CallFunc(() =>
                {
                    Destroy(gameObject);
                })
            ));
        }
    }
}
