/*
 * Queues pearl gain pop-ups on a Text that has an Animator. AddNum queues positive amounts with a
 * callback and, when the animator is idle and no start is pending, schedules DelayExe after 0.02s.
 * DelayExe keeps retrying until the object is active, then starts PlayAnim. PlayAnim shows one
 * entry every 0.83s as "+n", runs its callback and plays pearl_add_num. After the queue empties it
 * waits 1.2s, restarts if new entries came in, and otherwise blanks the text and disables the
 * animator, which lets the next AddNum start a fresh run. Clear empties the text and the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class PearlAddNum : MonoBehaviour
    {
        /// <summary>
        /// FIFO of pending amounts; PlayAnim always takes index 0.
        /// </summary>
        private List<AddAction> listAdd = new List<AddAction>();//保存珍珠的加减
        private Text _txt;
        private Animator _anim;
        void Start()
        {
            _txt = transform.GetComponent<Text>();
            _anim = transform.GetComponent<Animator>();
        }

        public void Clear()
        {
            _txt.text = "";
            listAdd.Clear();
        }

        public void AddNum(int num, Action action)
        {
            // Looked up lazily because AddNum can be called before Start has run.
            if (_txt == null)
            {
                _txt = transform.GetComponent<Text>();
            }

            if (_anim == null)
            { 
                _anim = transform.GetComponent<Animator>();
            }

            // Zero or negative amounts blank the text and are not queued, and their callback never
            // runs.
            if (num <= 0)
            {
                _txt.text = "";
                return;
            }
            else
            {
                listAdd.Add(new AddAction(num, action));
                // The animator's enabled flag marks a run in progress. Entries added during a run
                // are picked up by the running loop, so no second coroutine starts.
                if (!_anim.enabled && !IsInvoking("DelayExe"))
                {
                    //避免奖励提示过于频繁
                    Invoke("DelayExe", 0.02f);
                }
            }
        }
        
        void DelayExe()
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(PlayAnim());
            }
            else
            {
                // Retries every 0.02s while the object is inactive, because a coroutine cannot
                // start on an inactive GameObject.
                Invoke("DelayExe", 0.02f);
            }
        }

        IEnumerator PlayAnim()
        {
            while (listAdd.Count > 0)
            {
                _anim.enabled = true;
                AddAction a = listAdd[0];
                _txt.text = "+" + a.num;
                listAdd.RemoveAt(0);
                // The callback fires when its number appears, before the 0.83s wait.
                a.action();
                _anim.Play("pearl_add_num");
                yield return new WaitForSeconds(0.83f);
            }

            yield return new WaitForSeconds(1.2f);
            if (listAdd.Count > 0)
            {
                // Yielding the nested enumerator continues the same run, so the queue is still
                // drained in order.
                yield return PlayAnim();
            }
            else
            {
                _txt.text = "";
                _anim.enabled = false;
            }
        }
        
        void Update()
        {

        }

        /// <summary>
        /// One queued gain: the amount to show and the action run when it is shown.
        /// </summary>
        class AddAction
        {
            public int num;
            public Action action;

            public AddAction(int num, Action action)
            {
                this.num = num;
                this.action = action;
            }
        }
    }
}
