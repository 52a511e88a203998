/*
 * Plays a laser-item drop. Play accepts only item ids 3106 to 3109 and shows the matching icon on
 * a turntable at the player's seat. It bursts count copies of item out from the fish position, and
 * each copy then flies to the seat. The effect root is destroyed four seconds later, whatever the
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectDropLaser : MonoBehaviour 
    {
        public Transform wheel;
        public Animator animator;
        public Image icon;
        public GameObject item;

        public void Play(int seatId, int itemId, int count, Vector2 fishPosUI, bool isAddProperty = true)
        {
            // Any other id destroys the effect at once with nothing shown.
            if (itemId < 3106 || itemId > 3109)
            {
                GameObject.Destroy(gameObject);
                return;
            }
            
            // The icon suffix is the id minus 3105, so ids 3106 to 3109 give suffixes 1 to 4.
            var iconName = string.Format("icon_laser_fall_{0}", itemId - 3105);
            var relativeSeat = Position.GetRelativeSeat(seatId);
            var targetUI = Position.GetSeatPositionUI(relativeSeat);
            wheel.localPosition = Position.GetSwingPositionUI(relativeSeat);
            icon.sprite = Asset.LoadSprite("atlas_icon", iconName);

            animator.Play("ui_turntable_anim");
            
            for (int i = 0; i < count; i++)
            {
                // The first copy reuses item itself, and the later ones are instantiated under
                // this transform. Each copy removes itself at the end of its sequence.
                var clone = Copy(i);
                clone.transform.GetChild(0).Find("icon_laser").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_icon", iconName);
                // For the local seat, one property event per copy is registered with arguments 3,
                // 1 and the item id, unless isAddProperty is false.
                if (seatId == Game.seatId && isAddProperty) {
                    HandlerPlayerProperty.inst.RegisterPropertyEvent (3f, 1, itemId);
                }
                clone.SetActive(false);
                // The int overload of Random.Range gives a scatter of -90 to 89 units on each
                // axis.
                var desUI = fishPosUI + new Vector2(Random.Range(-90, 90), Random.Range(-90, 90));
                clone.transform.localPosition = fishPosUI;
                clone.transform.localScale = Vector3.zero;
                // Copies appear 0.15 s apart, and the (count - i) * 0.1 s hold shortens for later
                // copies. With count 3, copy 0 leaves for the seat at 0 + 1.5 + 0.3 = 1.8 s, copy
                // 1 at 0.15 + 1.5 + 0.2 = 1.85 s and copy 2 at 0.3 + 1.5 + 0.1 = 1.9 s.
                clone.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime (0.15f * i),
                        GAction.Show(),
                        GAction.CallFunc(()=>{
                            Audio.PlayEffect ("boss_1510_reward_item");
                        }),
                        GAction.Spawn(
                            GAction.Sequence(
                                GAction.ScaleTo(0.5f, 1.15f, 1.15f, 1f),
                                GAction.ScaleTo(0.15f, 1f, 1f, 1f)
                            ),
                            GAction.MoveTo(1.5f, desUI).Ease(EaseType.ExpoOut)
                        ),
                        GAction.DelayTime(count * 0.1f - i * 0.1f),
                        GAction.MoveTo(0.3f, targetUI).Ease(EaseType.QuadIn),
                        GAction.RemoveSelf()
                    )
                );
            }

            GameObject.Destroy(gameObject, 4f);
        }

        private GameObject Copy(int i)
        {
            if (i == 0)
            {
                return item;
            }
            else
            {
                return GameObject.Instantiate(item, transform);
            }
        }

        private void DestroySelf()
        {
            GameObject.Destroy(gameObject);
        }
    }
}
