/*
 * Plays the 1506 boss entrance. Start loads the spinning model and plays its sound, and Update
 * counts time until it triggers a single explosion at 4.7 s. Freeze events, heard only while
 * enabled, pause the model's animator and push the explosion back by 10 s, or by 13 s when
 * Wing.inst.prolong is set. Unfreeze only restarts the animator.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1506 : GameEffectEnter
    {
        private GameObject modelGo;
        private Animator modelAnimator;
        private Animator screenEffectAnimator;

        private float timer = 0;
        private bool flag = false;

        #region life cycle.
        private void OnEnable()
        {
            EventCenter.Listen("evt_freeze", OnFreeze);
            EventCenter.Listen("evt_unfreeze", UnFreeze);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("evt_freeze", OnFreeze);
            EventCenter.Ignore("evt_unfreeze", UnFreeze);
        }
        #endregion
        private void Start()
        {
            _BossComingEffect();
        }

        protected override void _BossComingEffect()
        {
            modelGo = Asset.LoadPrefab(transform, "effect", "e_longguixuanzhuan_001");

            if (modelGo == null)
            {
                Debug.LogWarning("modelGo == null: 1506");
                return;
            }


            modelAnimator = modelGo.GetComponentInChildren<Animator>();


            // 海龙王从下往上转圈。。。
            if(Game.seatId > 2)
            {
                modelGo.transform.Rotate(new Vector3(0, 0, 180));
            }
            

            Audio.PlayEffect("boss_1506_enter");
        }
        /// <summary>
        /// Example: a freeze at timer 2 without prolong sets timer to -8, so the explosion comes
        /// 12.7 s later. The timer keeps counting during the freeze. If the model failed to load,
        /// modelAnimator is null and nothing changes.
        /// </summary>
        void OnFreeze(params object[] arr)
        {
            if (modelAnimator == null)
            {
                return;
            }
                    modelAnimator.speed = 0;
            timer -= Wing.inst.prolong ? 13 : 10;
        }
        void UnFreeze(params object[] arr)
        {
            if (modelAnimator == null)
            {
                return;
            }
                    modelAnimator.speed = 1;
            
        }
        /// <summary>
        /// The explosion sits at Percent2ValueUI(0.25, 0), and the whole entrance object is removed
        /// 3 s after it appears.
        /// </summary>
        void ExplodeEffect()
        {
            GameObject explodeGo = Asset.LoadPrefab(transform, "effect", "public_baozha01");
            
            if (explodeGo == null)
            {
                Debug.LogWarning("explodeGo == null: 1506");
                return;
            }
            Vector2 uiPos = Position.Percent2ValueUI(0.25f, 0);
            explodeGo.transform.localPosition = uiPos;
            Destroy(gameObject, 3f);
        }
        /// <summary>
        /// flag makes the explosion happen only once; until then timer may be negative after a
        /// freeze.
        /// </summary>
        private void Update()
        {
            if (flag)
            {
                return;
            }
            timer += Time.deltaTime;

            if (timer < 4.7f)
            {
                return;
            }
            ExplodeEffect();
            flag = true;

        }

    }
}
