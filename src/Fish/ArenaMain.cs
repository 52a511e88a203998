/*
 * Asks for match info on start and redraws the score, the rank and six ranking cells each time
 * recv_arena_info fires. The buttons load popups and send the matching requests. The hall-of-fame
 * reply fills the ranking popup kept from OnBtnRanking, and yesterday's reply opens its own popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 竞技场大厅: 今日排行与我的积分; 比赛(挑战与领奖), 名人堂, 昨日排行, 规则
    public class ArenaMain : WindowBase
    {
        public ScrollRect scrollView;
        public Text textScore;
        public Text textRank;
        /// <summary>
        /// Set by OnBtnRanking; OnMsgFamous drops replies while it is null.
        /// </summary>
        ArenaRanking ranking;

        void Start()
        {
            // Unity runs OnEnable before Start, so the listeners are in place before this request
            // goes out.
            NetSender.MatchInfo();
        }

        void OnEnable()
        {
            EventCenter.Listen("recv_arena_info", OnEvtArenaInfo);
            NetCenter.Listen("match_famous", OnMsgFamous);
            NetCenter.Listen("match_info_ystd", OnMsgYstd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("recv_arena_info", OnEvtArenaInfo);
            NetCenter.Ignore("match_famous", OnMsgFamous);
            NetCenter.Ignore("match_info_ystd", OnMsgYstd);
        }

        void OnEvtArenaInfo(params object[] args)
        {
            var info = Arena.inst.arenaInfo;
            textScore.text = info.score.ToString();
            // A rank of 0 or below shows "--".
            textRank.text = info.rank > 0 ? info.rank.ToString() : "--";
            // Old cells are destroyed before six new ones load, so repeated events do not pile up
            // cells.
            for (int i = scrollView.content.childCount - 1; i >= 0; i--)
            {
                Destroy(scrollView.content.GetChild(i).gameObject);
            }
            // Always six cells, each given its index 0 to 5 to pick its own data.
            for (int j = 0; j < 6; j++)
            {
                Asset.LoadPrefab<ArenaYestCell>(scrollView.content, "ui_arena_lobby", "arena_yest_cell").SetData(j);
            }
        }

        public void OnBtnMatch()
        {
            UIPopup.Load("ui_arena_lobby", "arena_reward", true);
            NetSender.ArenaRewardList();
        }

        public void OnBtnRanking()
        {
            ranking = UIPopup.Load<ArenaRanking>("ui_arena_lobby", "arena_ranking", true);
            NetSender.ArenaFishFamous();
        }

        public void OnBtnYest()
        {
            NetSender.ArenaFishRanking();
        }

        public void OnBtnRule()
        {
            UIPopup.Load("ui_arena_lobby", "arena_rule", true);
        }

        // 名人堂: 每周冠军
        void OnMsgFamous(object obj)
        {
            if (ranking == null)
            {
                return;
            }
            foreach (var item in ((MsgArenaFamous)obj).lst)
            {
                // Cells are appended under the popup's "content" child without clearing it, so
                // each reply adds to what is already there.
                Asset.LoadPrefab<ArenaRankingCell>(ranking.transform.Find("content"), "ui_arena_lobby", "arena_ranking_cell").SetData(item);
            }
        }

        void OnMsgYstd(object obj)
        {
            // Each reply loads the popup; SetData runs only if the load returned a component.
            var yest = UIPopup.Load<ArenaYest>("ui_arena_lobby", "arena_yest", true);
            if (yest != null)
            {
                yest.SetData((MsgArenaYstd)obj);
            }
        }
    }
}
