/*
 * Spawns a burst of item icons at a fish's position, flies them one after another to a target
 * point, then fires the property-added event and may open the monopoly popup. Init drives
 * everything: it sets the positions and fly time, creates the items and schedules OnEffectFinished
 * by name after a computed delay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyItem : MonoBehaviour
    {
        private int itemCount = 6;
        private const float intervalTime = 0.2f;
        private int fishId;

        public GameObject itemGo;

        private Vector2 destPos;
        private Vector2 fishPos;

        private float flyTime;
        
        private int evtId;

        void OnEnable()
        {

        }

        void OnDisable()
        {

        }

        public void Init(int _evtId, Transform tran, int count, int fishId)
        {
            this.fishId = fishId;
            // The destination is 30 units left of the target's local position.
            this.destPos = tran.localPosition + new Vector3(-30, 0);
            itemCount = count;
            evtId = _evtId;
            FishView fish = GameView.inst.GetFishByFishId(fishId);
            if (fish == null)
            {
                fishPos = Vector3.zero;
            }
            else
            {
                fishPos = fish.transform.position;
            }
            // The flight runs at 750 units per second, so a distance of 1500 gives 2 seconds.
            this.flyTime = Vector2.Distance(fishPos, destPos) / 750;

            InitEffect();

            // For example, 6 items and a flyTime of 2 give 0.5 + 0.2 + 1.2 + 2 = 3.9 seconds. The
            // string must match the method name.
            Invoke("OnEffectFinished", 0.5f + 0.2f + intervalTime * itemCount + flyTime);
        }

        void OnEffectFinished()
        {
            EventCenter.Trigger(PropertyEvents.event_add_property, evtId);

            // The popup opens only if at least one item was spawned.
            if (Me.isShowMonopolyPanel && itemCount > 0)
                UIPopup.Load("ui_monopoly", "monopoly_start");

        }

        private void InitEffect()
        {
            for (int i = 0; i < itemCount; i++)
            {
                InitItem(i);
            }
        }

        private void InitItem(int i)
        {
            GameObject go = GameObject.Instantiate(itemGo, transform);
            go.transform.localScale = Vector3.zero;
            go.transform.position = fishPos;

            // Each item starts hidden at scale zero, pops to 1.1 and settles to 1, then waits i *
            // 0.2s so items leave in turn. It then moves while shrinking to 0.7, notifies the dock
            // and destroys itself.
            go.RunAction(GAction.Sequence(GAction.DelayTime(.5f), GAction.Show(),
                GAction.ScaleTo(0.45f, 1.1f, 1.1f), GAction.ScaleTo(intervalTime, 1f, 1f), GAction.DelayTime(i * intervalTime),
                GAction.Spawn(GAction.MoveTo(flyTime, destPos), GAction.ScaleTo(flyTime, 0.7f, 0.7f)),
                GAction.CallFunc(() =>
                {
                    MonopolyDock.itemDrop();
                }),
                GAction.RemoveSelf()));

            // A separate action plays the drop sound at 0.5s, once per item.
            go.RunAction(GAction.Sequence(GAction.DelayTime(.5f), GAction.CallFunc(() =>
            {
                Audio.PlayEffect("drop_item");
            })));
        }

        Vector2 GetIconPos()
        {
            return Vector2.zero;
        }
    }

}
