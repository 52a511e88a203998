/*
 * Skip handler for a boss cutscene: OnClickSkip stops effect sounds, resumes music, broadcasts
 * "boss_cg_end" and destroys its own GameObject.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectMotion : MonoBehaviour
    {

        GameObject go;
        public float duringTime = 0;
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
          
        }

        // 跳过CG
        public void OnClickSkip()
        {
            // 停止特效音乐

            Audio.StopEffect();
            Audio.ContinueMusic();
            EventCenter.Trigger("boss_cg_end");
            Destroy(gameObject);

        }
    }

}
