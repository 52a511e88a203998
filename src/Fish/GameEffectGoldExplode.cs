/*
 * Bursts 50 coins outward from pt. Each coin waits a random 0–1 s, appears, scales up over 1 s and
 * moves over 1.5 s to a random point 1300 units from the centre.
 */
using UnityEngine;

namespace Fish{
    public class GameEffectGoldExplode : MonoBehaviour {

        public Vector2 pt;
        public GameObject coin;

        void Start () {
            transform.localPosition = pt;
            for (int i = 0; i < 50; i++)
            {
                GameObject copy = this.Copy(i);
                copy.SetActive(false);
                float a = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                float x = Mathf.Cos(a) * 1300;
                float y = Mathf.Sin(a) * 1300;
                copy.RunAction(
                GAction.Sequence(
                GAction.DelayTime(Random.Range(0f, 1f)),
                GAction.Show(),

                GAction.Spawn(
                GAction.ScaleBy(1f, 3f, 3f, 3f),
                GAction.MoveTo(1.5f, new Vector2(x,y))
                )
                )
                );
            }

            // The latest coin finishes at 2.5 s, inside the 4 s lifetime.
            GameObject.Destroy(this.gameObject, 4);
        }

        GameObject Copy(int index) {
            GameObject copy = coin;
            if (index > 0) {
                copy = Instantiate(coin, transform);
                copy.transform.SetSiblingIndex(0);

            }

            return copy;
        }
    }
}
