/*
 * Tracks fragment drops for the local player's boss captures and plays them when the boss ends. A
 * game_drop_boss_bgn message registers a pending property event and is stored by fish id. A later
 * boss_end for that fish removes the entry, fires the property-add event and flies one fragment
 * icon per item to the seat. The events must arrive in that order, because an end with no stored
 * entry does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish{
    public class GameEffectFragmentDrop : MonoBehaviour
    {
        const float intervalTime = 0.2f;

        /// <summary>
        /// Holds pending messages by fish id between the begin and end events.
        /// </summary>
        Dictionary<int, GameEffectDrop.CatchSuccessMsg> dic = new Dictionary<int, GameEffectDrop.CatchSuccessMsg>();

        void OnEnable()
        {
            EventCenter.Listen("game_drop_boss_bgn", OnEventBossDropBegin);
            EventCenter.Listen("boss_end", OnEventBossDropEndEffect);
        }

        void OnDisable()
        {
            EventCenter.Ignore("game_drop_boss_bgn", OnEventBossDropBegin);
            EventCenter.Ignore("boss_end", OnEventBossDropEndEffect);
        }

        void OnEventBossDropBegin(params object[] arr)
        {
            Debug.Log("fragment  1");

            // arr[0] must be a CatchSuccessMsg. A second begin for a fish that is already pending
            // is ignored.
            var msg = (GameEffectDrop.CatchSuccessMsg)arr[0];
            if (dic.ContainsKey(msg.fishId))
            {
                return;
            }

            Debug.Log("fragment  2");

            if (msg.seatId != Game.seatId)
            {
                return;
            }
            // Only these four item ids register. Any other item is not stored, so its end event is
            // ignored.
            switch (msg.item.itemId)
            {
                case 3578:
                case 3580:
                case 3579:
                case 3581:
                    {
                        Debug.Log("fragment  3");

                        // The returned event id is stored on the message before it is kept, so the
                        // end handler can fire the matching property event.
                        msg.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60, msg.item.itemCount, msg.item.itemId);
                        dic.Add(msg.fishId, msg);
                        break;
                    }
            }
        }

        void OnEventBossDropEndEffect(params object[] arr)
        {
            Debug.Log("fragment  4");

            int fishId = (int)arr[0];
            if (!dic.ContainsKey(fishId))
            {
                return;
            }

            Debug.Log("fragment  5");

            var msg = dic[fishId];
            // Removed before playing, so a repeated end event for the same fish does nothing.
            dic.Remove(fishId);
            if (msg.seatId == Game.seatId)
            {
                EventCenter.Trigger(PropertyEvents.event_add_property, msg.evtId);
            }
            PlayDropEffect(msg);
        }

        void OnEventBossBossRound(params object[] arr)
        {
        }

        public  void PlayDropEffect(GameEffectDrop.CatchSuccessMsg msg)
        {
            Debug.Log("fragment  6");

            var servicePos = Vector2.zero;
            if (msg.seatId == Game.seatId)
            {
                // For the local seat the destination is the parent's local position. Fragments
                // spawn under the grandparent, so that position is in their own coordinate space.
                servicePos = this.transform.parent.localPosition;
            }
            else
            {
                servicePos = Position.GetSeatPositionUI(Position.GetRelativeSeat(msg.seatId));
            }

            // One flying fragment per item; an itemCount of zero or less spawns none.
            for (int i=0;i< msg.item.itemCount;i++)
            {
                DropEffectSingle(i, servicePos, msg.item.itemId);
            }
        }

        void DropEffectSingle(int i, Vector2 dstPos,int itemId)
        {
            // Random sign for each axis, then 50..399 in x and 30..199 in y, because integer Range
            // excludes the max.
            float xn = UnityEngine.Random.Range(-1f, 1f) > 0 ? -1 : 1;
            float yn = UnityEngine.Random.Range(-1f, 1f) > 0 ? -1 : 1;
            float x0 = UnityEngine.Random.Range(50, 400) * xn;
            float y0 = UnityEngine.Random.Range(30, 200) * yn;
            Vector2 pt1 = new Vector2(x0, y0);

            var go = Asset.LoadPrefab(transform.parent.parent, "effect", "drop_fragment_item");
            InitIcon(go, itemId);
            go.transform.localScale = Vector3.zero;

            // Fragment i waits 0.3 + 0.05·i s and bursts out for 0.5 s while scaling to 1.5 and
            // then 1.3. It pauses 1.5 s, then moves to dstPos and shrinks to zero over 0.5 s
            // before removing itself.
            var action = GAction.Sequence
            (
                GAction.DelayTime(0.30f + i * 0.05f),
                GAction.Spawn
                (
                    GAction.MoveTo(0.5f, pt1).Ease(EaseType.CubicOut),
                    GAction.Sequence
                    (
                        GAction.ScaleTo(0.4f, 1.5f, 1.5f),
                        GAction.ScaleTo(0.1f, 1.3f, 1.3f)
                    )
                ),
                GAction.DelayTime(1.5f),//最后一次发射完毕后的停顿时间
                GAction.Spawn//碎片滑动动画
                (
                    GAction.MoveTo(0.5f, dstPos).Ease(EaseType.CubicIn),
                    GAction.ScaleTo(0.5f, 0, 0).Ease(EaseType.CubicIn)
                ),
                GAction.RemoveSelf()
            );

            go.RunAction(action);
        }

        private void InitIcon(GameObject go,int itemId)
        {
            Image image = go.GetComponentInChildren<Image>();
            if (image != null)
            {
                image.sprite = GetIcon(itemId);
            }
        }

        private Sprite GetIcon(int itemId)
        {
            string spriteName = "";
            // Ids without their own case, 3581 included, fall back to the last sprite name.
            switch (itemId)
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

        private void DestroySelf()
        {
            Destroy(gameObject);
        }
    }
}
