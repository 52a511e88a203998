/*
 * Queues small icon tips above a seat position and reveals them one at a time. Show loads a
 * wing_tip prefab, sets its sprite from atlas_fish, places it, hides it and enqueues it. Update
 * activates the next tip, then waits CD seconds before showing another. The queue is static, so
 * tips enqueued before an instance exists wait until one is updating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
namespace Fish
{
    public class WingTip : MonoBehaviour
    {
        public static WingTip Inst;
        //CD每次调用切换的时间
        private float CD = 1.25f;
        //上次切换后经过的时间
        private float timer;
        //是否正在CD
        private bool isCD = false;
        //待显示的提示队列
        private static Queue queue = new Queue();

        private void Start()
        {
            Inst = this;
        }

        public enum Types
        {
            speedUp,
            proLong,
            autoLock,
            furyUp,
        }

        public void Show(Types type)
        {
            string iconStr = "";
            switch (type)
            {
                case Types.speedUp:
                    iconStr = "fish_txt_bullet";
                    break;
                case Types.proLong:
                    iconStr = "fish_txt_skill";
                    break;
                case Types.autoLock:
                    iconStr = "fish_txt_locking";
                    break;
                case Types.furyUp:
                    iconStr = "fish_txt_rage";
                    break;
                default:
                    break;
            }
            GameObject obj;
            obj= Asset.LoadPrefab(UI.popup, "ui_base", "wing_tip");
            obj.GetComponentInChildren<SpriteRenderer>().sprite = Asset.LoadSprite("atlas_fish",iconStr);
            Vector2 target = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            target.y += 150;
            obj.transform.localPosition = target;

            // The tip is hidden at creation, so it appears only when Update dequeues it.
            obj.SetActive(false);
            queue.Enqueue(obj);
        }
        public void Show(string str)
        {
            GameObject obj;
            obj = Asset.LoadPrefab(UI.popup, "ui_base", "wing_tip");
            string strTemp = str;
            // Same as the typed overload, except str is used directly as the sprite name in
            // atlas_fish.
            obj.GetComponentInChildren<SpriteRenderer>().sprite = Asset.LoadSprite("atlas_fish", strTemp);
            Vector2 target = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            target.y += 150;
            obj.transform.localPosition = target;
            obj.SetActive(false);
            queue.Enqueue(obj);
        }

        private void Play()
        {
            GameObject gameObject;
            // The as cast turns a non-GameObject entry into null, and Unity's == also treats a tip
            // destroyed while queued as null, so both are skipped.
            gameObject = queue.Dequeue() as GameObject;
            if(gameObject==null)
            {
                return;
            }
            gameObject.SetActive(true);
        }

        void Update()
        {
            if (queue.Count==0)
            {
                return;
            }
            // With CD at 1.25, three tips queued together appear at about 0 s, 1.25 s and 2.5 s.
            // The timer advances only while the queue is non-empty, so after the queue drains, a
            // new tip may still wait out the remaining cooldown.
            if (!isCD)
            {
                Play();
                isCD = true;
            }
            timer += Time.deltaTime;
            if (timer > CD)
            {
                isCD = false;
                timer = 0;
            }
        }
    }
}
