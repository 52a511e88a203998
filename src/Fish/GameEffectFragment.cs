/*
 * Plays the fragment-drop animation for one captured fish. When a boss_end event carries this
 * fishId, it may fire the property-add event, then flies itemCount fragment icons out and into the
 * capturing seat. Listeners are added in OnEnable and removed in OnDisable, so events only reach
 * the effect while it is active. Each fragment is its own prefab instance, driven by a GAction
 * sequence that removes it when done.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish{
    public class GameEffectFragment : MonoBehaviour
    {
        public Animator animator;
        public Image icon;

        public int fishId;
        public int itemId;
        public int seatId;//被捕获玩家
        public int itemCount;

        /// <summary>
        /// Passed with event_add_property when the capture belongs to the local seat.
        /// </summary>
        public int evtId;

        public Vector2 fishPos;

        public GameObject item;

        const float intervalTime = 0.2f;

        void OnEnable()
        {
            EventCenter.Listen("game_drop_boss_bgn", OnEventBossDropBegin);
            EventCenter.Listen("boss_end", OnEventBossDropEndEffect);
        }

        void OnDisable()
        {
            // Mirrors OnEnable so a disabled or destroyed effect stops receiving events.
            EventCenter.Ignore("game_drop_boss_bgn", OnEventBossDropBegin);
            EventCenter.Ignore("boss_end", OnEventBossDropEndEffect);
        }

        void OnEventBossDropBegin(params object[] arr)
        {

        }

        void OnEventBossDropEndEffect(params object[] arr)
        {
            // arr[0] must hold the fish id as a boxed int, or the cast throws. Events for other
            // fish are ignored.
            if ((int)arr[0] != this.fishId)
            {
                return;
            }

            // The property is granted only for the local player's seat, but the animation plays
            // for every seat.
            if (seatId == Game.seatId)
            {
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
            }

            PlayFinalEffect();
        }

        void OnEventBossBossRound(params object[] arr)
        {
            if ((int)arr[0] != this.fishId)
            {
                return;
            }
            DropEffect();
        }

        //剩余碎片特效：捕获成功
        public void PlayFinalEffect()
        {
            for(int i = 0;i<this.itemCount;i++)
            {

            }
            DropEffect();
        }

        private void DropEffect()
        {
            for (int i = 0; i < this.itemCount; i++)
            {
                DropEffectSingle(i);
            }
        }

        void DropEffectSingle(int i)
        {
            // Picks a random sign for each axis, then a magnitude of 50..399 in x and 30..199 in
            // y, because integer Range excludes the max. Each fragment therefore bursts at least
            // 50 units sideways and 30 vertically from the origin.
            float xn = UnityEngine.Random.Range(-1f, 1f) > 0 ? -1 : 1;
            float yn = UnityEngine.Random.Range(-1f, 1f) > 0 ? -1 : 1;
            float x0 = UnityEngine.Random.Range(50, 400) * xn;
            float y0 = UnityEngine.Random.Range(30, 200) * yn;
            Vector2 pt1 = new Vector2(x0, y0);

            var bossScorePanelPosition = Position.GetBossScorePanelPositionUI();
            Vector2 pt0 = new Vector2(x0*0.5f, y0 + 200);

            // Seats are looked up by relative seat, so fragments fly to wherever that seat is
            // drawn on this client.
            var servicePos = Position.GetSeatPositionUI(Position.GetRelativeSeat(this.seatId));

            var go = Asset.LoadPrefab(transform, "effect", "drop_fragment_item");
            InitIcon(go);
            // Starting at zero scale keeps the fragment invisible until its delay ends.
            go.transform.localScale = Vector3.zero;

            // Fragment i waits 0.3 + 0.05·i s, so the fifth (i = 4) waits 0.5 s. It bursts out
            // over 0.5 s while popping to 1.5 and then 1.3. It holds for 1.5 s, then slides to the
            // seat and shrinks to nothing over 0.5 s.
            var action = GAction.Sequence
            (
                GAction.DelayTime(0.30f + i*0.05f),
                GAction.Spawn
                (
                    GAction.MoveTo(0.5f, pt1).Ease(EaseType.CubicOut),
                    GAction.Sequence
                    (
                        GAction.ScaleTo(0.4f, 1.5f, 1.5f),
                        GAction.ScaleTo(0.1f,1.3f,1.3f)
                    )
                ),
                GAction.DelayTime(1.5f),//最后一次发射完毕后的停顿时间
                GAction.Spawn//碎片滑动动画
                (
                    GAction.MoveTo(0.5f, servicePos).Ease(EaseType.CubicIn),
                    GAction.ScaleTo(0.5f, 0, 0).Ease(EaseType.CubicIn)
                ),
                GAction.RemoveSelf()
            );

            go.RunAction(action);
        }

        //剩余碎片特效：捕获失败
        private void InitItem(int i)
        {
            var servicePos = Position.GetSeatPositionUI(Position.GetRelativeSeat(this.seatId));
            var start = Vector2.zero;
            // Distance divided by 750 is used as the move duration; a seat 1500 units away takes 2
            // s.
            var speed = Vector2.Distance(start, servicePos) / 750;

            var go = Asset.LoadPrefab(transform, "effect", "drop_fragment_item");
            InitIcon(go);

            go.transform.localScale = Vector3.zero;
            go.transform.localPosition = start;
            go.SetActive(false);

            // Each fragment pops in, then waits i × 0.2 s, so they leave one after another.
            var action = GAction.Sequence
            (
                GAction.DelayTime(0.10f),
                GAction.Show(),
                GAction.ScaleTo(0.45f, 1.1f, 1.1f),

                GAction.ScaleTo(intervalTime, 1f, 1f),
                //间隔时间
                GAction.DelayTime(i * intervalTime),
                GAction.Spawn//碎片滑动动画
                (
                    GAction.MoveTo(speed, servicePos),
                    GAction.ScaleTo(speed, 0, 0)
                ),
                GAction.CallFunc(delegate () { }),
                GAction.RemoveSelf()
            );
            go.RunAction(action);
            //播放音效
            go.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(0.5f),
                        GAction.CallFunc(()=> 
                        {
                            Audio.PlayEffect("drop_item");
                        })
                ));
        }

        private void InitIcon(GameObject go)
        {
            // Uses the first Image on the prefab or its children. A prefab with no Image keeps its
            // default sprite.
            Image image = go.GetComponentInChildren<Image>();
            if (image != null)
            {
                image.sprite = GetIcon();
            }
        }

        private Sprite GetIcon()
        {
            string spriteName = "";
            // Item ids without their own case, 3581 included, use the last sprite name.
            switch (this.itemId)
            {
                case 3578:
                    spriteName = "icon_fragment_ali";
                    break;
                case 3580:
                    spriteName = "icon_fragment_bajie";
                    break;
                case 3579:
                    spriteName = "icon_fragment_nezha";
                    break;
                case 3581:
                default:
                    spriteName = "icon_fragment_wukong";
                    break;
            }
            Sprite ss = Asset.LoadSprite("atlas_icon", spriteName);
            return ss;
        }

        private GameObject Copy(int i)
        {
            // Index 0 reuses the template item itself; later indices clone it under this
            // transform.
            if (i == 0)
            {
                return item;
            }
            return Instantiate(item, transform);
        }

        private void DestroySelf()
        {
            Destroy(gameObject);
        }
    }
}
