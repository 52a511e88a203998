/*
 * Runs the entry sequence for the 1601 boss. Start loads a boss-coming banner under the
 * EffectUpperRoot tag, plays a warning sound and pauses the music. After 2.7 s the
 * _BossComingEffect override loads the boss effect prefab and plays its sound. Seventeen seconds
 * later it stops the effect sound and resumes the music, and both objects are destroyed after 21
 * s.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectEnter1601 : GameEffectEnter
    {
        private void OnEnable()
        {
            EventCenter.Listen ("boss_cg_end", OnCGEnd);
        }

        private void OnDisable()
        {
            EventCenter.Ignore ("boss_cg_end", OnCGEnd);
        }

        private void OnCGEnd(params object[] arr)
        {
        }

        protected override void _BossComingEffect()
        {
            GameObject goCtrl = Asset.LoadPrefab (null, "effect", "c_chuchang_qilinBOSS");
            // If the prefab does not load, this effect object is destroyed at once.
            if (goCtrl == null)
            {
                GameObject.Destroy (gameObject);
                
                return;
            }
            
            GameObject.Destroy (gameObject, 21);
            GameObject.Destroy (goCtrl, 21);

            Audio.PlayEffect ("boss_bg_1601");

            gameObject.RunAction (
                GAction.Sequence (
                    GAction.DelayTime (17),
                    GAction.CallFunc (
                        () => {
                            Audio.StopEffect ();
                            Audio.ContinueMusic ();
                        }
                    )                
                )
            );
        }

        private void Start()
        {
            PlayEffect ();
        }

        private void PlayEffect()
        {
            Asset.LoadPrefab (GameObject.FindGameObjectWithTag ("EffectUpperRoot").transform, "ui_boss_coming", "boss_coming_1601");
            Invoke ("_BossComingEffect", 2.7f);
            Audio.PlayEffect ("boss_coming_warning");
            Audio.PauseMusic ();
        }
    }
}
