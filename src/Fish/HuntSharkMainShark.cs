/*
 * Animates the shark for the hunt activity. Its idle loop depends on whether HP is below half. A
 * "run_beast_action" event plays the torpedo hit, then shows the rewards after a delay. It raises
 * "evt_activity_lock" at the hit and "evt_activity_unlock" after the reward, and HuntSharkMain
 * re-enables its attack buttons on the unlock. When the reward animation finishes, it asks the
 * server for fresh activity state.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HuntSharkMainShark : MonoBehaviour {
        public SkeletonGraphic shark;
        public Animator animator;
        public Text txtDamage;

        void Start() {
            OnEvtHuntShark(null);
        }

        void OnEnable() {
            EventCenter.Listen("update_new_year_data", OnEvtHuntShark);
            EventCenter.Listen("run_beast_action", OnEvtHitShark);
            EventCenter.Listen("lottery_reward_ani_finish", OnEvtRewardAnimFinish);
        }

        void OnDisable() {
            EventCenter.Ignore("update_new_year_data", OnEvtHuntShark);
            EventCenter.Ignore("run_beast_action", OnEvtHitShark);
            EventCenter.Ignore("lottery_reward_ani_finish", OnEvtRewardAnimFinish);
            // Unlocks on disable as well, so the attack buttons come back even if a hit coroutine
            // is stopped early.
            EventCenter.Trigger("evt_activity_unlock");
        }


        void OnEvtHuntShark(object[] arr) {
            // Example: with fullHp 1000, a currHp of 499 loops animation "2" and 500 loops "1".
            if (ActivityHuntShark.inst.currHp < ActivityHuntShark.inst.fullHp * 0.5f) {
                shark.AnimationState.SetAnimation(0, "2", true);
            } else {
                shark.AnimationState.SetAnimation(0, "1", true);
            }
        }

        void OnEvtHitShark(params object[] arr) {
            List<MsgGiftItem> items = (List<MsgGiftItem>)arr[0];
            // arr[1] is negated so the damage shows as a positive number.
            int hp = -(int)arr[1];
            MsgArtifactAddition artifactAddition = (MsgArtifactAddition)arr[2];

            txtDamage.text = hp.ToString();
            string animName = ActivityHuntShark.inst.hitCount == 1 ? "hunt_shark_1" : "hunt_shark_10";
            // One reward item waits 2.2 s, and more than one waits 2.7 s. The shark's hit
            // animation starts 1 s before that, at 1.2 s or 1.7 s.
            float delay = items.Count == 1 ? 2.2f : 2.7f;
            animator.Play(animName);
            Invoke("HitAnim", delay - 1f);
            StartCoroutine(HitOver(items, artifactAddition, delay));
            Audio.PlayEffect(ActivityHuntShark.inst.hitCount == 1 ? "torpedo_small" : "torpedo_big");
            EventCenter.Trigger("evt_activity_lock");
        }

        void HitAnim() {
            if (ActivityHuntShark.inst.currHp < ActivityHuntShark.inst.fullHp * 0.5f) {
                // Plays the transition into state 3 once, then queues "3" to loop after it.
                shark.AnimationState.SetAnimation(0, "2zhuan3", false);
                shark.AnimationState.AddAnimation(0, "3", true, 0);
            } else {
                shark.AnimationState.SetAnimation(0, "1zhuan3", false);
                shark.AnimationState.AddAnimation(0, "3", true, 0);
            }
        }

        IEnumerator HitOver(List<MsgGiftItem> items, MsgArtifactAddition artifactAddition, float delay) {
            yield return new WaitForSeconds(delay);
            animator.Play("init");
            GameReward.Inst.ShowReward(items, artifactAddition);
            EventCenter.Trigger("evt_activity_unlock");
        }

        void OnEvtRewardAnimFinish(object[] arr) {
            NetSender.SendTableMsg("game", "enterCNYDefend");
        }
    }
}
