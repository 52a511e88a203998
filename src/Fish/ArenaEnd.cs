/*
 * Arena end screen. InitData copies the match result into the text fields, adding a "%" suffix to
 * the three bonus values. For ranks 1 to 100, it picks a reward tier and shows the reward amount
 * and the item's big icon. Closing releases the game and loads the lobby scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 竞技比赛结束界面
    /// </summary>
    public class ArenaEnd : WindowBase
    {
        public Animator ani;
        public Text score;
        public Text maxScore;
        public Text vipAdd;
        public Text weaponAdd;
        public Text artAdd;
      
        public Text rank;
       
        public Text totalScore;
        public Text rewardNum;
        public Image rewardIcon;
        
        public void OnBtnClose()
        {
            // Releases game state before the lobby scene load starts.
            Game.Release();
            SceneLoading.LoadScene("lobby", "lobby");
        }

        public void InitData(MsgArenaMatchResult result)
        {
            
            score.text = result.score.ToString();
            vipAdd.text = result.vipAdd + "%";
            weaponAdd.text = result.weaponAdd + "%";
            totalScore.text = result.totalScore.ToString();
            maxScore.text = result.topScore.ToString();
            artAdd.text = result.artifactAdd + "%";
            rank.text = result.rank.ToString();
            // Ranks outside 1–100, including 0 and negatives, skip this block, so the reward text
            // and icon keep whatever the prefab had.
            if (result.rank > 0 && result.rank <= 100)
            {
                // Tier 1 is only a default; the four branches below cover every rank from 1 to
                // 100, so one of them always replaces it.
                var reward = Config.GetArenaReward(1);
                // Rank-to-key mapping: 1–3 use the rank itself, 4–10 use 4, 11–50 use 5, 51–100
                // use 6; for example, rank 27 reads GetArenaReward(5).
                if (result.rank >= 1 && result.rank <= 3)
                {
                    reward = Config.GetArenaReward(result.rank);
                }
                else if (result.rank >= 4 && result.rank <= 10)
                {
                    reward = Config.GetArenaReward(4);
                }
                else if (result.rank >= 11 && result.rank <= 50)
                {
                    reward = Config.GetArenaReward(5);
                }
                else if(result.rank >= 51 && result.rank <= 100)
                {
                    reward = Config.GetArenaReward(6);
                }

                rewardNum.text = "x" + reward.reward_number;
                // The icon comes from the config item whose key is the reward's reward_type.
                var iconPath = Config.GetItem(reward.reward_type).bigIcon;
                rewardIcon.sprite = Asset.LoadSprite("atlas_icon", iconPath);
            }
        }
    }
}
