/*
 * Shows ball A's hit progress. ShowPro moves a material mask to a position that GetEndValue picks
 * from the hit count and lights the columns below the count. Once the count reaches
 * Ballinko.inst.ballAMaxHit it hides every column; below that it switches on the effect object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{


    public class BallinkoBall1 : MonoBehaviour
    {
        public MeshRenderer mesh;
        public Material material;
        public UnityEngine.UI.Image[] proTips;
        public GameObject eff;


        void Start()
        {
            for (int i = 0; i< proTips.Length; i++)
            {
                // Every column gets its own SortingNode before any call to ShowPro.
                proTips[i].gameObject.AddComponent<SortingNode>();
            }
        }
        public void ShowPro(int count, float duration = 0.25f)
        {

            material = mesh.material;
            float offset = GetEndValue(count);

            // Only the X offset of _Mask follows the count, and Y stays at 0.25. The tween plays
            // over duration seconds and is not waited on.
            var seq1 = material.DOOffset(new Vector2(offset, 0.25f), "_Mask", duration);

            for (int i = 0; i < proTips.Length; i++)
            {
                // Columns below the count get the white sprite: a count of 2 lights columns 0 and
                // 1 and leaves the rest plain.
                if (i < count)
                {
                    proTips[i].sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_heat_column_white");
                }
                else
                {
                    proTips[i].sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_heat_column");
                }
            }
            // At the maximum the method returns before reaching eff, so eff keeps whatever state
            // it already had.
            if (count >= Ballinko.inst.ballAMaxHit)
            {
                for (int i = 0; i < proTips.Length; i++)
                {
                    proTips[i].gameObject.SetActive(false);
                }
                return;
            }
            eff.SetActive(true);

        }
        public float GetEndValue(int count)
        {
            // Counts 0 to 4 map to fixed mask positions; any other count, negatives included,
            // falls back to 1.
            switch (count)
            {
                case 0:
                    return 2;
                case 1:
                    return -0.57f;
                case 2:
                    return -2.2f;
                case 3:
                    return -3.6f;
                case 4:
                    return -5.8f;
                default:
                    return 1f;
            }
        }
    }
}
