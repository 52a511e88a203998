/*
 * Flies up to ten diamond pieces from ptFrom to ptTo and calls finishAction when the last piece is
 * due to land. Init puts root at ptFrom and activates that many diamondGo entries. Each matching
 * diamondChild waits 1.8 s plus 0.15 s per index, is reparented to this transform, moves to ptTo
 * and is removed. The pieces also spin, unless the pearl settings leave them still.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class GameEffectDiamondFly : MonoBehaviour
    {
        [HideInInspector]
        public Vector2 ptFrom;
        [HideInInspector]
        public Vector2 ptTo;
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public int count;
        [HideInInspector]
        public int evtId;
		[HideInInspector]
		public float goldDelayTime = 1f;
        public GameObject[] diamondGo;
        public GameObject[] diamondChild;
		public Animator animator;
        public GameObject root;

        public System.Action finishAction;
        public bool isPearlSource = false;
        float _time = 0;
        public bool forceNoRotate = false;
        
        void Start () {
            Init();
        }

        private void Init()
        {
            root.transform.localPosition = ptFrom;
            int countCs = GetDiamondFlyCount(count);
            
            DiamondRecovery(countCs);
            // _time is set inside DiamondRecovery, so this line must stay after that call. For 4
            // pieces over 999 units it fires at 1.8 + 0.6 + 3/5.5 ≈ 2.95 s. The last piece lands
            // at 2.25 + 0.55 ≈ 2.8 s.
            Invoke("FinishFunc", 1.8f + 0.15f * countCs + _time);
            Destroy(animator, 5f);
        }

        private void FinishFunc()
        {
            if(finishAction != null)
            {
                finishAction.Invoke();
            }
        }

        void DiamondRecovery(int _count)
        {
            var distance = Vector2.Distance (ptFrom, ptTo);
            _time = Mathf.Log10 (distance + 1) / 5.5f;
            // Nothing flies if either array is shorter than the count. A count of zero or less
            // also skips the loop.
            if(diamondGo.Length >= _count && diamondChild.Length >= _count)
            {
                for (int i = 0; i < _count; i++)
                {
                    diamondGo[i].SetActive(true);
                    var go = diamondChild[i];
                    // go is declared inside the loop, so each lambda captures its own piece.
                    // Reparenting happens at launch, so a piece keeps its original parent while it
                    // waits.
                    go.RunAction(
                        GAction.Sequence(
                            GAction.DelayTime(1.8f + i * 0.15f),
                            GAction.CallFunc(()=>{go.transform.SetParent(transform);}),
                            GAction.MoveTo(_time, ptTo),
                            GAction.RemoveSelf()                           
                        )
                    );
                    // With forceNoRotate set, only pearl sources using "peal" spin. Without it,
                    // every piece spins except pearl sources whose resource is "bag", "banger" or
                    // "lantern".
                    if (forceNoRotate) {
                        if(isPearlSource && Hall.pearl_res == "peal")
                        {
                            go.transform.DOLocalRotate(new Vector3(0, -800, 0), 5.0f,RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
                        }                           
                    } else if(!isPearlSource || (Hall.pearl_res != "bag" && Hall.pearl_res != "banger" && Hall.pearl_res != "lantern"))
                    {
                        go.transform.DOLocalRotate(new Vector3(0, -800, 0), 5.0f,RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
                    }
                }
            }
        }

        /// <summary>
        /// 大概估算出多少钻石为最合适的飞行数量 10个以内
        /// </summary>
        /// <param name="diamondCount">原始钻石数量</param>
        int GetDiamondFlyCount(int diamondCount)
        {
            // Counts of 10 or more become 10, and smaller counts, including zero or negative ones,
            // pass through unchanged.
            if (diamondCount >= 10)
                return 10;
            return diamondCount;
        }
    }
}
