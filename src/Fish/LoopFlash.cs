/*
 * Drives a highlight that spins around a ring of images, slows down and lands on chosen images. A
 * run turns turns, a start and a target into a step count and spreads a total time over the steps
 * through an animation curve. Flash then reschedules itself through Invoke once per step, fading
 * each image it passes and blinking the last one. LoopFlash chains runs from a queue of targets
 * and calls a callback when the queue is empty; LoopFlashDntg runs one target per call and counts
 * how often each image is landed on.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class LoopFlash: MonoBehaviour
    {
        /// <summary>
        /// The delay before each step in seconds; entry k is the wait before step k.
        /// </summary>
        List<float> times = new List<float>();
        public Image[] imgs;
        public AnimationCurve curve1;
        public AnimationCurve curve2;
        public int loop;
        public float seconds;
        int fromIndex;
        int index;
        /// <summary>
        /// Indices of images already landed on. Flash does not fade them as it passes, and Run does
        /// not reset their colour.
        /// </summary>
        List<int> flips = new List<int>();
        /// <summary>
        /// The image the next run starts from, which is one past the image last landed on.
        /// </summary>
        private int lastIndex;
        /// <summary>
        /// Landing targets that have not run yet, in the order given.
        /// </summary>
        private List<int> list = new List<int>();
        private Action cb;
        /// <summary>
        /// Each entry in order is an image index, and adding 1 gives a target whose run ends on
        /// that image, because s steps from f land on (f + s - 1) mod imgs.Length. Example with 12
        /// images, loop 3, entry 5: target 6, 36 + 5 = 41 steps, landing (1 + 40) % 12 = 5. The
        /// queue is appended to rather than replaced.
        /// </summary>
        public void Run(int[] order, Action cb)
        {
            list.AddRange(order);
            this.cb = cb;
            lastIndex = 1;
            var index = list[0] + 1;
            list.RemoveAt(0);
            Run(lastIndex, index, loop, seconds);
            lastIndex = index;
        }

        public void Run(int fromIndex, int toIndex, int totalLoop, float totalSeconds, bool again = false)
        {
            for (int i = 0, count=imgs.Length; i < count; i++)
            {
                imgs[i].gameObject.SetActive(true);
                if (!flips.Contains(i))
                    imgs[i].color = Color.white;
            }

            // Full turns plus the forward distance to the target. The count is zero only when
            // totalLoop is 0 and the target equals the start; then nothing is scheduled and cb is
            // never reached.
            int times = imgs.Length * totalLoop + (toIndex + imgs.Length - fromIndex) % imgs.Length;
            if (times == 0)
            {
                return;
            }

            this.times.Clear();

            float last = 0;
            // The curve maps the fraction of steps done to the fraction of time used, and each
            // entry is the gap between consecutive points, so the delays add up to totalSeconds
            // times the curve's value at 1. A curve that is flat at first and steep at the end
            // gives short early delays and long late ones.
            for (int i = 1; i <= times; i++)
            {
                var time = (float)i / times;
                var current = again ? curve2.Evaluate(time) : curve1.Evaluate(time);
                var timeFloat = totalSeconds * current;
                this.times.Add(timeFloat - last);
                last = timeFloat;
            }

            this.fromIndex = fromIndex;
            index = 0;

            // Step 0 lights the start image itself. The draw sound plays only while nothing has
            // landed, which means on the first run.
            Invoke("Flash", this.times[0]);
            if (flips.Count < 1)
            {
                Audio.PlayEffect("lucky_strike_draw");
            }
        }

        public void Reset()
        {
            for (int i = 0, count=imgs.Length; i < count; i++)
            {
                imgs[i].gameObject.SetActive(false);
                imgs[i].color = Color.white;
            }

            flips.Clear();
            lastIndex = 0;
            list.Clear();
            cb = null;
        }

        /// <summary>
        /// Splits seconds into equal intervals and appends them to list. Because count is a float,
        /// a fractional count still adds whole entries: 1 s over 2.5 adds three entries of 0.4 s.
        /// </summary>
        void AddTime(List<float> list, float seconds, float count)
        {
            if (count <= 0)
                return;

            float timeInterval = seconds / count;
            for (int i = 0; i < count; i++)
            {
                list.Add(timeInterval);
            }
        }

        void Flash()
        {
            // Step k lights the image k places after fromIndex, wrapping around the ring.
            int index = (fromIndex + this.index) % imgs.Length;
            var img = imgs[index];

            // A fade-out alone lasts 1.2 times the step delay plus 0.1 s, so the previous image is
            // still fading when the next step starts.
            float timeInterval = times[this.index] * 1.2f;

            if (this.index < times.Count - 1)
            {
                if (!flips.Contains(index))
                {
                    img.DOKill();
                    var sq = DOTween.Sequence();
                    sq.Append(img.DOFade(0, timeInterval + 0.1f));
                    sq.Append(img.DOFade(1, timeInterval + 0.1f));

                    if (flips.Count > 0)
                    {
                        Audio.PlayEffect("lucky_strike_flash");
                    }
                    else
                    {
                        // Counts back from the last step. With 41 steps, steps 34 to 39 give 1 to
                        // 6, so the six slowdown sounds play on the steps just before landing, and
                        // only on the first run.
                        int speed = 8 + this.index - times.Count;
                        if (speed >= 1 && speed <= 6)
                        {
                            Audio.PlayEffect($"lucky_strike_speeddown_{speed}");
                        }
                    }
                }
                // The pre-increment moves to the next step and waits that step's own delay.
                Invoke("Flash", times[++this.index]);
            }
            else
            {
                // Last step: the image is recorded as landed and blinks through seven 0.2 s fades
                // ending at alpha 0, and OnFinish follows after 1.4 s. Run skips landed images
                // when resetting colour, so the image keeps that alpha until Reset.
                flips.Add(index);

                img.DOKill();
                var sq = DOTween.Sequence();
                sq.Append(img.DOFade(0, 0.2f));
                sq.Append(img.DOFade(1, 0.2f));
                sq.Append(img.DOFade(0, 0.2f));
                sq.Append(img.DOFade(1, 0.2f));
                sq.Append(img.DOFade(0, 0.2f));
                sq.Append(img.DOFade(1, 0.2f));
                sq.Append(img.DOFade(0, 0.2f));
                sq.AppendCallback(OnFinish);

                GameObject effGo;
                // Images 5 and 11 get a different sound and effect prefab from the rest. Either
                // effect removes itself after one second.
                if (index == 5 || index == 11)
                {
                    Audio.PlayEffect("lucky_strike_yellow");
                    effGo = Asset.LoadPrefab(img.transform.parent, "ui_activity_lucky_strike", "activity_lucky_strike_select_cheng");
                }
                else
                {
                    Audio.PlayEffect("lucky_strike_purple");
                    effGo = Asset.LoadPrefab(img.transform.parent, "ui_activity_lucky_strike", "activity_lucky_strike_select_zi");
                }

                effGo.RunAction(GAction.Sequence(GAction.DelayTime(1), GAction.RemoveSelf()));
            }
        }

        private void OnFinish()
        {
            if (list.Count > 0)
            {
                var index = list[0] + 1;
                list.RemoveAt(0);

                var loop = 1;
                // Forward distance from lastIndex to the new target, counting a full turn when the
                // two are equal. Example with 12 images: lastIndex 6 and next entry 8 give target
                // 9, distance 3, and (12 + 3) × 0.04 = 0.6 s spread over 15 steps.
                var tto = index > lastIndex ? index - lastIndex : imgs.Length + index - lastIndex;

                // Later runs use one turn, curve2, and 0.04 s of total time per step.
                Run(lastIndex, index, loop, ((loop * imgs.Length + tto) * 0.04f), true);
                lastIndex = index;
            }
            else
            {
                // cb runs once, after the last queued landing has finished blinking.
                cb?.Invoke();
            }
        }
    }

    public class LoopFlashDntg : MonoBehaviour
    {
        List<float> times = new List<float>();
        public Image[] imgs;
        public AnimationCurve curve1;
        public AnimationCurve curve2;
        int fromIndex;
        int index;
        List<int> flips = new List<int>();
        /// <summary>
        /// Starts at 1, the same value that Reset restores.
        /// </summary>
        private int lastIndex = 1;
        private bool first;

        public float Run(int toIndex, bool bFirst)
        {
            for (int i = 0, count = imgs.Length; i < count; i++)
            {
                imgs[i].gameObject.SetActive(true);
                if (!flips.Contains(i))
                    imgs[i].color = Color.white;
            }

            // The first run spins four turns over a fixed 4 s with curve1; later runs spin one
            // turn at 0.04 s per step with curve2. Because loop is at least 1, there are at least
            // imgs.Length steps, so times[0] exists whenever there are images.
            int loop = bFirst ? 4 : 1;
            int times = imgs.Length * loop + (toIndex + imgs.Length - lastIndex) % imgs.Length;
            float totalSeconds = 4;
            if (!bFirst)
            {
                var tto = toIndex > lastIndex ? toIndex - lastIndex : imgs.Length + toIndex - lastIndex;
                totalSeconds = ((loop * imgs.Length + tto) * 0.04f);
            }

            this.times.Clear();
            float last = 0;
            for (int i = 1; i <= times; i++)
            {
                var time = (float) i / times;
                var current = bFirst ? curve1.Evaluate(time) : curve2.Evaluate(time);
                var timeFloat = totalSeconds * current;
                this.times.Add(timeFloat - last);
                last = timeFloat;
            }

            // The run starts from the previous target and records this one. A run therefore lands
            // on toIndex - 1, which is the index OnFinish reads.
            this.fromIndex = lastIndex;
            lastIndex = toIndex;
            index = 0;
            first = bFirst;
            Invoke("Flash", this.times[0]);

            if (bFirst)
            {
                Audio.PlayEffect("lucky_strike_draw");
            }
            // Returns the time scale the curve was multiplied by; the final blink is not included.
            return totalSeconds;
        }

        /// <summary>
        /// Shows every image at full white, landed ones included.
        /// </summary>
        public void Mask()
        {
            for (int i = 0, count = imgs.Length; i < count; i++)
            {
                imgs[i].gameObject.SetActive(true);
                imgs[i].color = Color.white;
            }
        }

        public void Reset()
        {
            for (int i = 0, count = imgs.Length; i < count; i++)
            {
                imgs[i].gameObject.SetActive(false);
                imgs[i].color = Color.white;
                // counts must already hold imgs.Length entries, which Start adds, before Reset can
                // run.
                counts[i] = 0;
            }

            flips.Clear();
            fromIndex = 0;
            lastIndex = 1;
            // Border effects loaded by Flash are destroyed and forgotten.
            for (int i = 0, count = flows.Count; i < count; i++)
            {
                Destroy(flows[i]);
            }
            flows.Clear();
        }

        void Flash()
        {
            int index = (fromIndex + this.index) % imgs.Length;
            var img = imgs[index];

            float timeInterval = times[this.index] * 1.2f;
            if (this.index < times.Count - 1)
            {
                if (!flips.Contains(index))
                {
                    img.DOKill();
                    var sq = DOTween.Sequence();
                    sq.Append(img.DOFade(0, timeInterval + 0.1f));
                    sq.Append(img.DOFade(1, timeInterval + 0.1f));

                    // Later runs play a flash sound on every passed step. The first run instead
                    // plays slowdown sounds on its six steps before landing.
                    if (!first)
                        Audio.PlayEffect("lucky_strike_flash");
                    else
                    {
                        var speed = 8 + this.index - times.Count;
                        if (speed >= 1 && speed <= 6)
                        {
                            Audio.PlayEffect($"lucky_strike_speeddown_{speed}");
                        }
                    }
                }

                Invoke("Flash", times[++this.index]);
            }
            else
            {
                flips.Add(index);

                img.DOKill();
                var sq = DOTween.Sequence();
                sq.Append(img.DOFade(0, 0.2f));
                sq.Append(img.DOFade(1, 0.2f));
                sq.Append(img.DOFade(0, 0.2f));
                sq.Append(img.DOFade(1, 0.2f));
                sq.Append(img.DOFade(0, 0.2f));
                sq.Append(img.DOFade(1, 0.2f));
                sq.Append(img.DOFade(0, 0.2f));
                sq.AppendCallback(OnFinish);

                Audio.PlayEffect("lucky_strike_purple");

                var effGo = Asset.LoadPrefab(img.transform.parent, "ui_activity_lucky_strike", "activity_lucky_strike_select_zi");
                effGo.RunAction(GAction.Sequence(GAction.DelayTime(1), GAction.RemoveSelf()));

                // The border effect loads under a parent only when it has no child of that name.
                // It is kept in flows so that Reset can destroy it.
                if (img.transform.parent.Find("effect_dntg_biankuang") == null)
                {
                    var flow = Asset.LoadPrefab(img.transform.parent, "ui_uproar_in_heaven", "effect_dntg_biankuang");
                    flows.Add(flow);
                }
            }
        }

        private void OnFinish()
        {
            // Run set lastIndex to the target and the landing is one before it, so i is the landed
            // image. Its count grows by one per landing and picks a numbered sprite; a third
            // landing, for example, loads dntg_x3.
            var i = lastIndex - 1;
            counts[i]++;

            var img = Asset.LoadPrefab<Image>(imgs[i].transform.parent, "ui_uproar_in_heaven", "float_num");
            img.sprite = Asset.LoadSprite("atlas_uproar_in_heaven", "dntg_x" + counts[i]);
            // The number image animates and then removes itself.
            img.gameObject.RunAction(GAction.Sequence(
                GAction.Spawn(
                    GAction.Sequence(GAction.DelayTime(0.4f), GAction.FadeTo(0.6f, 0)),
                    GAction.ScaleTo(0.2f, 1, 1, 1),
                    GAction.MoveBy(1, new Vector2(0, 60))
                ),
                GAction.RemoveSelf()
            ));
        }

        /// <summary>
        /// Landing count for each image, indexed like imgs.
        /// </summary>
        List<int> counts = new List<int>();
        /// <summary>
        /// Border effect instances that Reset destroys.
        /// </summary>
        List<GameObject> flows = new List<GameObject>();

        private void Start()
        {
            for (int i = 0, count = imgs.Length; i < count; i++)
            {
                counts.Add(0);
            }
        }
    }
}
