/*
 * Lists arena reward and challenge entries as cells in a scroll view. The list is rebuilt whenever
 * recv_arena_reward_info fires while the window is enabled. It reads Arena.inst.matchRewardInfo
 * and sets it to null on disable, so that data must be filled again before the next rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class ArenaReward:WindowBase
    {
        public ScrollRect scrollView;
        int cellCount;
        public void SetData()
        {
            // Old cells are removed first so that repeated refreshes do not stack duplicate rows.
            for (int i = scrollView.content.childCount - 1; i >= 0; i--)
            {
                Destroy(scrollView.content.GetChild(i).gameObject);
            }
            // Creates one cell per reward entry plus one per challenge entry. Each cell maps its
            // own index to the right list.
            cellCount =Arena.inst.matchRewardInfo.gotoArena.Count+ Arena.inst.matchRewardInfo.lst.Count;
            for (int j = 0; j < cellCount; j++)
            {
                var cell = Asset.LoadPrefab<ArenaRewardCell>(scrollView.content.transform, "ui_arena_lobby", "arena_reward_cell");
                cell.SetData(j);
            }
        }
        void OnEnable()
        {
            EventCenter.Listen("recv_arena_reward_info", OnEvtFreshReward);
        }
        void OnDisable()
        {
            Arena.inst.matchRewardInfo  = null;
            EventCenter.Ignore("recv_arena_reward_info", OnEvtFreshReward);
        }
        void OnEvtFreshReward(params object[] arr)
        {
            SetData();
        }
    }
}
