/*
 * Fills one row of the big monster ranking list with a player's name, VIP level, damage, rank
 * badge and up to three reward icons. SetCellData takes a live ranking entry and SetScoreData an
 * end-of-event result entry. Both run the same steps and share SetTopThree for the rank badge. The
 * reward slots come from NianMonster.inst.nianRewards, keyed by the one-based rank as a string,
 * and the number of entries found there decides how many icon and label pairs stay visible.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
  public class BigMonsterRewardCell : MonoBehaviour {
    public Text _labVip;
    public TextMeshProUGUI _labName;
    public Image _spReward1;
    public Image _spReward2;
    public Image _spReward3;
    public TextMeshProUGUI _labRewardName1;
    public TextMeshProUGUI _labRewardName2;
    public TextMeshProUGUI _labRewardName3;
    public Image _spNum;
    public Text _labRank;
    public TextMeshProUGUI _labDamage;

    /// <summary>
    /// index is the zero-based list position, and rank = index + 1, so index 0 reads the config and
    /// rewards for rank 1. When data is null the method returns before touching any widget, so the
    /// cell keeps whatever it showed before.
    /// </summary>
    public void SetCellData(int index, MsgBigMonsterRankInfo.RankInfo.RankData data, int myRank=-1){
      if (data == null){
        return;
      }

      // The name goes through Utils.CheckUserNameLengthLimit with 14 as the limit before display.
      _labName.text = Utils.CheckUserNameLengthLimit(data.userName, 14);
      _labVip.text = "VIP" + data.vip_level;
      _labDamage.text = data.damage.ToString();
      var rank = index + 1;
      // The reward config is looked up by the one-based rank, not by index.
      var config = Config.GetBigMonsterReward(rank);
      _labRewardName1.text = "X" + config.reward_number_1;
      SetTopThree(_labRank, _spNum, rank);
      _labRewardName2.text = "X" + config.reward_number_2;

      // All six reward widgets are hidden first. A reused cell that earlier showed three rewards
      // would otherwise keep stale slots when this rank has fewer.
      _labRewardName1.gameObject.SetActive(false);
      _labRewardName2.gameObject.SetActive(false);
      _labRewardName3.gameObject.SetActive(false);
      _spReward1.gameObject.SetActive(false);
      _spReward2.gameObject.SetActive(false);
      _spReward3.gameObject.SetActive(false);
      
      // The key is the rank as text, so rank 3 reads nianRewards["3"]. Each entry supplies a pic
      // name in the "atlas_icon" atlas and a desc line for its label.
      var nianRewards = NianMonster.inst.nianRewards[rank.ToString()];
      // Slots fill from the left by count. Three or more entries fill slots 1–3, and entries past
      // the third are not shown. Two entries fill slots 1–2 and one entry fills slot 1. Null or
      // empty leaves every slot hidden.
      if (nianRewards != null && nianRewards.Count > 2)
      {
        _spReward1.sprite = Asset.LoadSprite("atlas_icon", nianRewards[0].pic);
        _spReward2.sprite = Asset.LoadSprite("atlas_icon", nianRewards[1].pic);
        _spReward3.sprite = Asset.LoadSprite("atlas_icon", nianRewards[2].pic);
        _labRewardName1.text = nianRewards[0].desc;
        _labRewardName2.text = nianRewards[1].desc;
        _labRewardName3.text = nianRewards[2].desc;
        
        _labRewardName1.gameObject.SetActive(true);
        _labRewardName2.gameObject.SetActive(true);
        _labRewardName3.gameObject.SetActive(true);
        _spReward1.gameObject.SetActive(true);
        _spReward2.gameObject.SetActive(true);
        _spReward3.gameObject.SetActive(true);
      } else if (nianRewards != null && nianRewards.Count > 1)
      {
        _spReward1.sprite = Asset.LoadSprite("atlas_icon", nianRewards[0].pic);
        _spReward2.sprite = Asset.LoadSprite("atlas_icon", nianRewards[1].pic);
        _labRewardName1.text = nianRewards[0].desc;
        _labRewardName2.text = nianRewards[1].desc;
        
        _labRewardName1.gameObject.SetActive(true);
        _labRewardName2.gameObject.SetActive(true);
        _spReward1.gameObject.SetActive(true);
        _spReward2.gameObject.SetActive(true);
      }else if (nianRewards != null && nianRewards.Count > 0)
      {
        _spReward1.sprite = Asset.LoadSprite("atlas_icon", nianRewards[0].pic);
        _labRewardName1.text = nianRewards[0].desc;
        
        _labRewardName1.gameObject.SetActive(true);
        _spReward1.gameObject.SetActive(true);
      }
    }
    
    /// <summary>
    /// Same layout as SetCellData, but for an entry of the end-of-event result message. index is
    /// again zero-based, so index 2 gives rank 3 and the third medal.
    /// </summary>
    public void SetScoreData(int index, MsgBigMonsterEnd.RankInfo.RankStruct data, int myRank=-1){
      if (data == null){
        return;
      }

      _labName.text = Utils.CheckUserNameLengthLimit(data.userName, 14);
      _labVip.text = "VIP" + data.vip_level;
      _labDamage.text = data.damage.ToString();
      var rank = index + 1;
      var config = Config.GetBigMonsterReward(rank);
      _labRewardName1.text = "X" + config.reward_number_1;
      _labRewardName2.text = "X" + config.reward_number_2;
      _labRewardName2.gameObject.SetActive(true);
      _spReward2.gameObject.SetActive(true);
      
      SetTopThree(_labRank, _spNum, rank);
      // From here every reward widget starts hidden, and only the branch below that matches the
      // nianRewards count turns slots back on.
      _labRewardName1.gameObject.SetActive(false);
      _labRewardName2.gameObject.SetActive(false);
      _labRewardName3.gameObject.SetActive(false);
      _spReward1.gameObject.SetActive(false);
      _spReward2.gameObject.SetActive(false);
      _spReward3.gameObject.SetActive(false);

      // Same lookup by rank text as in SetCellData; rank 1 reads nianRewards["1"].
      var nianRewards = NianMonster.inst.nianRewards[rank.ToString()];
      if (nianRewards != null && nianRewards.Count > 2){
        _spReward1.sprite = Asset.LoadSprite("atlas_icon", nianRewards[0].pic);
        _spReward2.sprite = Asset.LoadSprite("atlas_icon", nianRewards[1].pic);
        _spReward3.sprite = Asset.LoadSprite("atlas_icon", nianRewards[2].pic);
        _labRewardName1.text = nianRewards[0].desc;
        _labRewardName2.text = nianRewards[1].desc;
        _labRewardName3.text = nianRewards[2].desc;
        
        _labRewardName1.gameObject.SetActive(true);
        _labRewardName2.gameObject.SetActive(true);
        _labRewardName3.gameObject.SetActive(true);
        _spReward1.gameObject.SetActive(true);
        _spReward2.gameObject.SetActive(true);
        _spReward3.gameObject.SetActive(true);
      } else if (nianRewards != null && nianRewards.Count > 1)
      {
        _spReward1.sprite = Asset.LoadSprite("atlas_icon", nianRewards[0].pic);
        _spReward2.sprite = Asset.LoadSprite("atlas_icon", nianRewards[1].pic);
        _labRewardName1.text = nianRewards[0].desc;
        _labRewardName2.text = nianRewards[1].desc;
        
        _labRewardName1.gameObject.SetActive(true);
        _labRewardName2.gameObject.SetActive(true);
        _spReward1.gameObject.SetActive(true);
        _spReward2.gameObject.SetActive(true);
      }else if (nianRewards != null && nianRewards.Count > 0)
      {
        _spReward1.sprite = Asset.LoadSprite("atlas_icon", nianRewards[0].pic);
        _labRewardName1.text = nianRewards[0].desc;
        
        _labRewardName1.gameObject.SetActive(true);
        _spReward1.gameObject.SetActive(true);
      }
    }

    /// <summary>
    /// Shows the rank as plain text, except for ranks 1–3, where the text is hidden and imgRank
    /// shows common_medal_1, _2 or _3 from "atlas_common". The label is reset to visible and the
    /// image to hidden first, so a reused cell that drops out of the top three loses its medal.
    /// Example: rank 2 shows medal 2; rank 7 shows "7" with no image.
    /// </summary>
    private void SetTopThree(Text labRank, Image imgRank, int rank){
      labRank.text = rank.ToString();
      labRank.gameObject.SetActive(true);
      imgRank.gameObject.SetActive(false);
        switch (rank){
            case 1:
                labRank.gameObject.SetActive(false);
                imgRank.gameObject.SetActive(true);
                imgRank.sprite = Asset.LoadSprite("atlas_common", "common_medal_1");
                break;
            case 2:
                labRank.gameObject.SetActive(false);
                imgRank.gameObject.SetActive(true);
                imgRank.sprite = Asset.LoadSprite("atlas_common", "common_medal_2");
                break;
            case 3:
                labRank.gameObject.SetActive(false);
                imgRank.gameObject.SetActive(true);
                imgRank.sprite = Asset.LoadSprite("atlas_common", "common_medal_3");
                break;
        }
    }
  }
}
