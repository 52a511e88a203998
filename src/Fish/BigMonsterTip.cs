/*
 * Plays one of four animated big monster notices on a freshly loaded tip object and removes the
 * object after six seconds. The boxed int in arr[0] picks the notice. Types 2 and 3 also show the
 * next event time as HH:mm. After the delay they raise "big_monster_score" with the ranking data
 * they were given, which BigMonsterView turns into the reward panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
  public class BigMonsterTip : MonoBehaviour {
    public GameObject tip1;
    public GameObject tip2;
    public GameObject oneMinute;
    public GameObject bossComing;
    public GameObject bossDead;
    public Text labTime;
    public Animator ani;
    
    /// <summary>
    /// arr[0] must be a boxed int. For types 2 and 3, arr[1] to arr[4] must be a
    /// MsgBigMonsterEnd.RankInfo, a boxed int damage and two strings, in that order.
    /// </summary>
    public void ShowBigMonsterTips(params object[] arr){
      var type = (int)arr[0];
      var startTicks = new DateTime(1970, 1, 1).ToLocalTime();
      // Appending seven zeros turns nextTime, read as seconds since 1970-01-01, into 100 ns ticks:
      // 90 becomes 900000000 ticks, which is 90 s. This runs for every type, so a nextTime that
      // long.Parse cannot read throws even for types 1 and 4.
      var lTime = long.Parse(NianMonster.inst.nextTime + "0000000");
      var toNow = new TimeSpan(lTime);
      var targetTime = startTicks.Add(toNow);
      var strHour = string.Format("{0:D2}", targetTime.Hour);
      var strMinute = string.Format("{0:D2}", targetTime.Minute);
      var startTime = "";
      var endTime = "";
      switch (type){
        case 1:
          ani.SetInteger("state", type);
          Destroy(gameObject, 6);
          break;
        case 2:
          labTime.text = strHour + ":" + strMinute;
          var rankInfo = (MsgBigMonsterEnd.RankInfo)arr[1];
          var myDmg = (int)arr[2];
          startTime = (string)arr[3];
          endTime = (string)arr[4];
          ani.SetInteger("state", type);
          gameObject.RunAction(GAction.Sequence(new GAction[]{
            GAction.DelayTime(6),
            GAction.CallFunc(()=>{
              EventCenter.Trigger("big_monster_score", rankInfo, myDmg, startTime, endTime);
            }),
            GAction.RemoveSelf(),
          }));
          break;
        case 3:
          labTime.text = strHour + ":" + strMinute;
          var info = (MsgBigMonsterEnd.RankInfo)arr[1];
          var damage = (int)arr[2];
          startTime = (string)arr[3];
          endTime = (string)arr[4];
          ani.SetInteger("state", type);
          gameObject.RunAction(GAction.Sequence(new GAction[]{
            GAction.DelayTime(6),
            GAction.CallFunc(()=>{
              EventCenter.Trigger("big_monster_score", info, damage, startTime, endTime);
            }),
            GAction.RemoveSelf(),
          }));
          break;
        case 4:
          ani.SetInteger("state", type);
          Destroy(gameObject, 6);
          break;
      }
    }
  }
}
