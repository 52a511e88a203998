/*
 * Rotates a die to the face given by number and keeps its shadow at a fixed offset every frame. On
 * Start it plays two sound effects on a timer.
 */
using UnityEngine;

namespace Fish {
    // 加载完给一次性转动，暂时不提供状态机
    public class DiceController : MonoBehaviour {
        public GameObject diceGo; // 转动对象
        public Transform shadow;

        // Use this for initialization
        void Start() {
            // The sounds play at 1.9 s and then 8 s later, 9.9 s after Start, as a single action
            // sequence on this object.
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(1.9f),
                    GAction.CallFunc(() => { Audio.PlayEffect("activity_free_coin_dice"); }),
                    GAction.DelayTime(8f),
                    GAction.CallFunc(() => { Audio.PlayEffect("activity_free_coin_roulette_over"); })

                    )
            );
    
      
         }
        void ShadowScaleFlash() {
            shadow.gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(6.267f),
                    GAction.ScaleBy(0.9f, 0.9f, 0.9f, 1.0f)
                    )
            );

        }



        public void SetAngel(int num) {
            diceGo.transform.localEulerAngles = GetEularAngle(num);
        }

        /// <summary>
        /// Maps a face number from 1 to 6 to a fixed rotation. Any other value falls back to the
        /// rotation for 1, so 0 or 7 both give (180, 0, 0).
        /// </summary>
        private Vector3 GetEularAngle(int num) {
            switch(num) {
                case 1:
                    return new Vector3(180, 0, 0);
                case 2:
                    return new Vector3(90, 0, 0);
                case 3:
                    return new Vector3(180, 0, 270);
                case 4:
                    return new Vector3(180, 0, 90);
                case 5:
                    return new Vector3(270, 0, 0);
                case 6:
                    return new Vector3(0, 0, 0);
                default:
                    return new Vector3(180, 0, 0);
            }
        }

        /// <summary>
        /// Recomputed every frame, so the shadow follows the die at world offset (-0.5, -0.5, 1).
        /// </summary>
        void Update() {
            shadow.position = diceGo.transform.position + new Vector3(-0.5f,-0.5f,1f);
        }
    }
}
