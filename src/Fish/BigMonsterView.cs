/*
 * Hosts the big monster event UI in a room. While enabled it reacts to EventCenter events by
 * loading or removing the intro popup, history list, title countdown, HP bar, tips and reward
 * panel under its own transform. Title, hp and recents each stay as one cached instance reused by
 * later events, while tips and reward panels are loaded fresh each time. Start and
 * "big_monster_Info_ready" both restore the current phase from NianMonster.inst, where stat 1
 * means ready and stat 2 means started. isInit limits that restore to one run.
 */
using UnityEngine;

namespace Fish {
  public class BigMonsterView : MonoBehaviour {
    BigMonsterRecents recents;
    BigMonsterTitle title;
    BigMonsterHp hp;
    private bool isInit;

    void OnEnable(){
      EventCenter.Listen("big_monster_intro", OnEvtShowBigMonsterIntro);
      EventCenter.Listen("big_monster_history", OnEvtBigMonsterHistory);
      EventCenter.Listen("big_monster_ready", OnEventBigMonsterReady);
      EventCenter.Listen("big_monster_start", OnEvtBigMonsterTitle);
      EventCenter.Listen("big_monster_hp", OnEventBigMonstHp);
      EventCenter.Listen("big_monster_del_title", OnEvtBigMonsterDelTitle);
      EventCenter.Listen("big_monster_del_hp", OnEventBigMonsterDelHp);
      EventCenter.Listen("big_monster_near_end", OnEvtBigMonsterNearEnd);
      EventCenter.Listen("big_monster_score", OnEvtBigMonsterScore);
      EventCenter.Listen("big_monster_tips", OnEvtBigMonsterTips);
      EventCenter.Listen("big_monster_Info_ready", OnEvtBigMonsterInfoReady);
    }

    /// <summary>
    /// Every Listen in OnEnable has an Ignore here with the same name and handler, so the two lists
    /// must change together.
    /// </summary>
    void OnDisable(){
      EventCenter.Ignore("big_monster_intro", OnEvtShowBigMonsterIntro);
      EventCenter.Ignore("big_monster_history", OnEvtBigMonsterHistory);
      EventCenter.Ignore("big_monster_ready", OnEventBigMonsterReady);
      EventCenter.Ignore("big_monster_start", OnEvtBigMonsterTitle);
      EventCenter.Ignore("big_monster_hp", OnEventBigMonstHp);
      EventCenter.Ignore("big_monster_del_title", OnEvtBigMonsterDelTitle);
      EventCenter.Ignore("big_monster_del_hp", OnEventBigMonsterDelHp);
      EventCenter.Ignore("big_monster_near_end", OnEvtBigMonsterNearEnd);
      EventCenter.Ignore("big_monster_score", OnEvtBigMonsterScore);
      EventCenter.Ignore("big_monster_tips", OnEvtBigMonsterTips);
      EventCenter.Ignore("big_monster_Info_ready", OnEvtBigMonsterInfoReady);
    }

    void Start () {
      // Restores the UI only when the room id, the open flag and the remaining seconds are all
      // positive. isInit is set only after these checks pass, so a later info-ready event can
      // still restore if they fail now.
      if (Game.roomId > 0 && NianMonster.inst.bigNianOpen > 0 && NianMonster.inst.bigNianLeftTs > 0) {
        if (isInit){
          return;
        }
        isInit = true;
        if (NianMonster.inst.bigNianStat == 1){
          // The handlers are called with null because none of them reads arr.
          OnEventBigMonsterReady(null);
          return;
        }

        if (NianMonster.inst.bigNianStat == 2){
          OnEvtBigMonsterTitle(null);
          OnEventBigMonstHp(null);
        }
      }
    }

    void OnEvtShowBigMonsterIntro(params object[] arr){
      var img1 = (string)arr[0];
      var img2 = (string)arr[1];
      var view = UIPopup.Load<BigMonsterIntro>("ui_big_monster","big_monster_intro",true);
      if (view != null){
        view.InitView(img1, img2);
      }
    }

    /// <summary>
    /// The first event loads the recents list. Later events ask the existing list to refresh
    /// through UpdateHistoryRank(true).
    /// </summary>
    private void OnEvtBigMonsterHistory(params object[] arr){
      if (recents == null){
        recents = Asset.LoadPrefab<BigMonsterRecents>(transform, "ui_big_monster", "big_monster_recents");
      } else{
        recents.UpdateHistoryRank(true);
      }
    }

    /// <summary>
    /// The ready and start handlers share one title instance and only switch its action. Task
    /// titles are hidden while it shows, and OnEvtBigMonsterDelTitle resets them.
    /// </summary>
    private void OnEventBigMonsterReady(params object[] arr){
      if (title == null){
        title = Asset.LoadPrefab<BigMonsterTitle>(transform, "ui_big_monster", "big_monster_title");
        if (title){
          title.UpdateTitle("big_nian_ready", NianMonster.inst.bigNianLeftTs);
        }
      } else{
        title.UpdateTitle("big_nian_ready", NianMonster.inst.bigNianLeftTs);
      }
      EventCenter.Trigger("EVT_TASK_TITLE_ALL_HIDE");
    }

    void OnEvtBigMonsterTitle(params object[] arr){
      if (title == null){
        title = Asset.LoadPrefab<BigMonsterTitle>(transform, "ui_big_monster", "big_monster_title");
        if (title){
          title.UpdateTitle("big_nian_start", NianMonster.inst.bigNianLeftTs);
        }
      } else{
        title.UpdateTitle("big_nian_start", NianMonster.inst.bigNianLeftTs);
      }
      EventCenter.Trigger("EVT_TASK_TITLE_ALL_HIDE");
    }

    /// <summary>
    /// The HP bar animates from 0 to bigNianHp each time, whether it was just loaded or already
    /// present.
    /// </summary>
    void OnEventBigMonstHp(params object[] arr){
      if (hp == null){
        hp = Asset.LoadPrefab<BigMonsterHp>(transform, "ui_big_monster", "monster_hp");
        hp.ShowHpAnimation(0, NianMonster.inst.bigNianHp);
      } else{
        hp.ShowHpAnimation(0, NianMonster.inst.bigNianHp);
      }
    }

    void OnEvtBigMonsterDelTitle(params object[] arr){
      if (title != null){
        Destroy(title.gameObject);
        title = null;
      }
      EventCenter.Trigger("EVT_TASK_TITLE_ALL_RESET");
    }

    void OnEventBigMonsterDelHp(params object[] arr){
      if (hp != null){
        Destroy(hp.gameObject);
        hp = null;
      }
    }
    
    /// <summary>
    /// The near-end event becomes tip type 1.
    /// </summary>
    void OnEvtBigMonsterNearEnd(params object[] arr){
      EventCenter.Trigger("big_monster_tips", 1);
    }
    
    void OnEvtBigMonsterScore(params object[] arr){
      // The argument order matches what BigMonsterTip types 2 and 3 send after their delay.
      var rankInfo = (MsgBigMonsterEnd.RankInfo)arr[0];
      var mydamage = (int)arr[1];
      var start = (string)arr[2];
      var end = (string)arr[3];
      var view = Asset.LoadPrefab<BigMonsterReward>(transform, "ui_big_monster", "big_monster_reward");
      if (view != null){
        view.InitView(rankInfo, mydamage, start, end);
      }
    }
    
    void OnEvtBigMonsterTips(params object[] arr){
      // A new tip object is loaded per event, and arr is forwarded whole, so the caller's arr[0]
      // selects the notice type.
      var tips = Asset.LoadPrefab<BigMonsterTip>(transform, "ui_big_monster", "monster_tip");
      if (tips != null){
        tips.ShowBigMonsterTips(arr);
      }
    }

    void OnEvtBigMonsterInfoReady(params object[] arr){
      // isInit is set before the room, open and time checks. A first event that fails them still
      // makes a later Start return early.
      if (isInit){
        return;
      }
      isInit = true;
      if (Game.roomId > 0 && NianMonster.inst.bigNianOpen > 0 && NianMonster.inst.bigNianLeftTs > 0) {
        if (NianMonster.inst.bigNianStat == 1){
          OnEventBigMonsterReady(null);
          return;
        }

        if (NianMonster.inst.bigNianStat == 2){
          OnEvtBigMonsterTitle(null);
          OnEventBigMonstHp(null);
        }
      }
    }
  }
}
