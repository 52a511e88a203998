/*
 * Shows the big monster event countdown as mm:ss and refreshes it once a second until it reaches
 * zero. The "big_nian_ready" action labels it as time until the start; any other action labels it
 * as time remaining. At fixed seconds it spawns a 5-second countdown, raises tip type 4, or plays
 * the 1601 entry effect.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
  public class BigMonsterTitle : MonoBehaviour {
    public GameObject _mainView;
    public TextMeshProUGUI _leftTime;
    public TextMeshProUGUI _labText;
    public string _action;
    public int _leftSeconds;
    public long endTick;
    private bool playMotion;

    public void UpdateTitle(string action, int leftTime){
      _action = action;
      _leftSeconds = leftTime;
      // The absolute deadline lets each tick recompute from Utils.Tick instead of counting down.
      // Example: leftTime 125 shows "02:05".
      endTick = leftTime * 1000 + Utils.Tick;
      var ss = string.Format("{0:D2}", _leftSeconds % 60);
      var mm = string.Format("{0:D2}", _leftSeconds / 60);
      _leftTime.text = mm + ":" + ss;

      if (_action.Equals("big_nian_ready")){
        _labText.text = Config.Str("string_kaishidaojishi");
      } else{
        _labText.text = Config.Str("string_shengyushijian");
      }

      InvokeRepeating ("UpdateLabel", 0, 1f);
    }

    void UpdateLabel(){
      _leftSeconds = (int)(endTick - Utils.Tick) / 1000;
      // Writes the remaining seconds back to bigNianLeftTs, which BigMonsterView passes in when it
      // restores or reloads the title.
      NianMonster.inst.bigNianLeftTs = _leftSeconds;
      var ss = string.Format("{0:D2}", _leftSeconds % 60);
      var mm = string.Format("{0:D2}", _leftSeconds / 60);

      if (_action.Equals("big_nian_ready")){
        _labText.text = Config.Str("string_kaishidaojishi");
      } else{
        _labText.text = Config.Str("string_shengyushijian");
      }
      _leftTime.text = mm + ":" + ss;

      if (_action == "big_nian_start" && _leftSeconds == 5){
        var down = Asset.LoadPrefab<CommonCount>(transform, "ui_big_monster", "count_down");
        down.ShowCountDown(5);
      }
      
      if (_action == "big_nian_ready" && _leftSeconds == 5){
        EventCenter.Trigger("big_monster_tips", 4);
      }

      if (_leftSeconds <= 0){
        CancelInvoke("UpdateLabel");
      }

      // The 13-to-10 window plus the playMotion flag plays the effect once, even if a tick skips a
      // second.
      if (!playMotion && _leftSeconds <= 13 && _leftSeconds >= 10 && _action.Equals("big_nian_ready")){
        playMotion = true;
        PlayMotion();
      }
    }

    void PlayMotion(){
      var effect = GameEffect.inst.AddEffect<GameEffectEnter1601>("1601_effect");
      effect.fishResId = 1601;      
    }    
  }
}
