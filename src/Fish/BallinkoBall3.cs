/*
 * Shows ball C's progress. ShowPro tweens a material mask to a position chosen by the hit count
 * and lights the columns below the count. It checks no maximum, so the columns are never hidden
 * here. Start gives each column a SortingNode.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{

    public class BallinkoBall3 : MonoBehaviour
    {
        public MeshRenderer mesh;
        public Material material;
        public UnityEngine.UI.Image[] proTips;
        public GameObject eff;

        void Start()
        {
            for (int i = 0; i < proTips.Length; i++)
            {
                proTips[i].gameObject.AddComponent<SortingNode>();
            }

        }
        public void ShowPro(int count, float duration = 0.25f)
        {
            material = mesh.material;
            float offset = GetEndValue(count);

            // The count moves only the X offset of _Mask; Y stays at 0.25.
            var seq1 = material.DOOffset(new Vector2(offset, 0.25f), "_Mask", duration);

            for (int i = 0; i < proTips.Length; i++)
            {
                // A count of 5 gives columns 0 to 4 the white sprite and the rest the plain one.
                if (i < count)
                {
                    proTips[i].sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_heat_column_white");
                }
                else
                {
                    proTips[i].sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_heat_column");
                }
            }


        }
        public float GetEndValue(int count)
        {
            // Nine counts, 0 to 8, have their own position, falling from 1 to -10. Any other
            // count, negatives included, returns 1.
            switch (count)
            {
                case 0:
                    return 1;
                case 1:
                    return 0.19f;
                case 2:
                    return -0.59f;
                case 3:
                    return -1.32f;
                case 4:
                    return -1.98f;
                case 5:
                    return -2.76f;
                case 6:
                    return -3.59f;
                case 7:
                    return -4.34f;
                case 8:
                    return -10f;
                default:
                    return 1f;
            }
        }

    }
}
