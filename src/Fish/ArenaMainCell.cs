/*
 * Fills one card of the six-card arena results strip from a slot index and a result message. The
 * index picks the card style: a medal for the first three slots and a rank-range label for the
 * rest. The reward comes from config entry idx+1. The name and score come from the message's rank
 * list entry at the same index, or show dashes when that entry is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class ArenaMainCell:MonoBehaviour
    {
        public Image top3;
        public Text textRank;
        public TextMeshProUGUI textScore;
        public TextMeshProUGUI cellName;
        public Text textNum;
        public Image icon;
        public Image rewardIcon;
        /// <summary>
        /// idx is the card slot, 0 to 5 as ArenaYest passes it. Any other value skips all styling,
        /// leaves tag at 0 and still looks up reward config idx+1.
        /// </summary>
        public void SetData(int idx,MsgArenaYstd data)
        {
            // Holds the upper bound of the rank range for slots 3 to 5 (10, 50 or 100). It builds
            // the label shown when the entry's rank is above 3 and stays 0 for slots 0 to 2.
            var tag = 0;
            switch (idx)
            {
                 case 0:
                    top3.gameObject.SetActive(true);
                    textRank.gameObject.SetActive(false);
                    // Color takes channels in the 0 to 1 range, so the 0 to 255 values are divided
                    // by 255; for example, 184/255 gives about 0.72 red.
                    cellName.color = new Color(184,86,37,255)/255f;
                    icon.sprite = Asset.LoadSprite("atlas_arena_lobby", "arena_lobby_card_yellow");
                    top3.sprite = Asset.LoadSprite("atlas_common","common_medal_1");
                    break;
                case 1:                
                    top3.gameObject.SetActive(true);
                    textRank.gameObject.SetActive(false);
                    cellName.color = new Color(173,28,222,255)/255f;
                    icon.sprite = Asset.LoadSprite("atlas_arena_lobby", "arena_lobby_card_purple");
                    top3.sprite = Asset.LoadSprite("atlas_common","common_medal_2");
                    break;
                case 2:
                    top3.gameObject.SetActive(true);
                    textRank.gameObject.SetActive(false);
                    cellName.color = new Color(23,143,1,255)/255f;
                    icon.sprite = Asset.LoadSprite("atlas_arena_lobby", "arena_lobby_card_green");
                    top3.sprite = Asset.LoadSprite("atlas_common","common_medal_3");
                    break;
                case 3:
                    tag =10;
                    top3.gameObject.SetActive(false);
                    textRank.gameObject.SetActive(true);
                    textRank.text = "4-10";
                    cellName.color = new Color(11,122,214,255)/255f;
                    icon.sprite = Asset.LoadSprite("atlas_arena_lobby", "arena_lobby_card_blue");
                    break;
                case 4:
                    tag =50;
                    top3.gameObject.SetActive(false);
                    textRank.gameObject.SetActive(true);
                    textRank.text = "11-50";
                    cellName.color = new Color(11,122,214,255)/255f;
                    icon.sprite = Asset.LoadSprite("atlas_arena_lobby", "arena_lobby_card_blue");
                    break;
                case 5:          
                    tag =100;          
                    top3.gameObject.SetActive(false);
                    textRank.gameObject.SetActive(true);
                    textRank.text = "51-100";
                    cellName.color = new Color(11,122,214,255)/255f;
                    icon.sprite = Asset.LoadSprite("atlas_arena_lobby", "arena_lobby_card_blue");
                    break;
                default:
                    break;
            }
            // Reward config is keyed from 1, so slot 0 reads entry 1 and slot 5 reads entry 6.
            var reward = Config.GetArenaReward(idx+1);
            string iconName = Config.GetItem(reward.reward_type).bigIcon;
            rewardIcon.sprite = Asset.LoadSprite("atlas_icon", iconName);
            textNum.text = "x"+ reward.reward_number;
            
            // An entry exists only when idx is below Count. When the list is shorter than the
            // slot, both texts show dashes.
            if((data.rkLst.Count > 0) && (idx < data.rkLst.Count))
            {
                // Ranks 1 to 3 show the player's name. Later ranks show a threshold label with
                // that entry's score; for example, slot 4 with tag 50 reads 前50名所需积分 (score needed
                // for the top 50).
                if(data.rkLst[idx].rk <= 3)
                {
                    cellName.text =data.rkLst[idx].nm; 
                    textScore.text = data.rkLst[idx].s.ToString();
                }
                else
                {
                    cellName.text = "前"+ tag +"名所需积分";
                    textScore.text = data.rkLst[idx].s.ToString();
                }
                
            }else{
                cellName.text = "--";
                textScore.text = "--";
            }



        }
    }
}
