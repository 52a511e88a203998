/*
 * Level-up popup showing a diamond reward and two item rewards, which fly toward the HUD when
 * collected. Init registers one property event per reward with HandlerPlayerProperty and plays the
 * show animation, then the loop. OnBtnGet plays the hide animation and destroys the popup when it
 * ends. It also raises hide_level_up so the queue can show the next popup, and fires the three
 * stored property events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class LevelUp : MonoBehaviour
    {
        Animation anim;
        
        public Text textLevel;
        
        public Text count1;                // 单位1数量
        public Text count2;                // 单位2数量
        public Text count3;                // 单位3数量

        public Image icon1;                // 单位1icon
        public Image icon2;                // 单位2icon
        public Image icon3;                // 单位3icon

        private int gainGold;
        private int gainDiamond;
        
        // 回收动画时间
        float recoveryTime = 1f;

        public int evtId1;              // 钻石      
        public int evtId2;              // 神器2     
        public int evtId3;              // 神器3     
        
        private Dictionary<int, int> gainItems;
        
        public void Init(int level, int gold, int diamond, Dictionary<int, int> items)
        {
            gainGold = gold;
            gainDiamond = diamond;
            gainItems = items;
            
            // Each registration returns an id that OnBtnGet passes to event_add_property, so Init
            // must run before the button is used.
            evtId1 = HandlerPlayerProperty.inst.RegisterPropertyEvent(10, gainDiamond, 102);
            // items must hold keys 3101 and 3102, since the dictionary indexer throws for a
            // missing key.
            evtId2 = HandlerPlayerProperty.inst.RegisterPropertyEvent(10, gainItems[3101], 3101);
            evtId3 = HandlerPlayerProperty.inst.RegisterPropertyEvent(10, gainItems[3102], 3102);

            textLevel.text = level.ToString();
            count1.text = diamond.ToString();
            count2.text = items[3101].ToString();
            count3.text = items[3102].ToString();
            
            icon1.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond");
            icon2.sprite = Asset.LoadSprite("atlas_icon", "icon_lock");
            icon3.sprite = Asset.LoadSprite("atlas_icon", "icon_frozen");

            anim = GetComponent<Animation>();
            anim.Play("level_up_show");
            // PlayQueued starts the loop clip once the show clip ends.
            anim.PlayQueued("level_up_loop");
            Audio.PlayEffect("level_up");
        }

        public void OnBtnGet()
        {
            anim.Play("level_up_hide");
            // Destruction waits for the hide clip's length so the animation can finish.
            Destroy(gameObject, anim.GetClip("level_up_hide").length);

            EventCenter.Trigger("hide_level_up");
            
            // 钻石回收
            ItemRecovery();

            // 钻石、神器2、神器3 增加属性的动画
            EventCenter.Trigger(PropertyEvents.event_add_property, evtId1);
            EventCenter.Trigger(PropertyEvents.event_add_property, evtId2);
            EventCenter.Trigger(PropertyEvents.event_add_property, evtId3);
        }

        private void ItemRecovery()
        {
            var sceneName = SceneManager.GetActiveScene().name;
            // Only the scene named game runs the flight; in any other scene no reward moves.
            if (sceneName == "game")
            {
                ItemRecoveryGame();
                return;
            }
        }

        private void ItemRecoveryGame()
        {
            var seat = Position.GetRelativeSeat(Game.seatId);
            
            var propertyPosition = Position.GetPropertyPositionUI(seat);
            // The diamond target sits 100 units above the local player's property display; the two
            // items fly to the cannon instead.
            propertyPosition = propertyPosition + new Vector2(0f, 100);
            
            var gunPosition = Position.GetCannonPositionUI(seat);

            // Each reward panel moves and shrinks to scale 0.1 together over recoveryTime, one
            // second, with quad ease-out.
            count1.transform.parent.gameObject.RunAction(GAction.Spawn(GAction.MoveTo(recoveryTime, propertyPosition ).Ease(EaseType.QuadOut), GAction.ScaleTo(recoveryTime,0.1f,0.1f).Ease(EaseType.QuadOut)));

            count2.transform.parent.gameObject.RunAction(GAction.Spawn(GAction.MoveTo(recoveryTime, gunPosition).Ease(EaseType.QuadOut),GAction.ScaleTo(recoveryTime,0.1f,0.1f).Ease(EaseType.QuadOut)));

            count3.transform.parent.gameObject.RunAction(GAction.Spawn(GAction.MoveTo(recoveryTime, gunPosition).Ease(EaseType.QuadOut),GAction.ScaleTo(recoveryTime,0.1f,0.1f).Ease(EaseType.QuadOut)));
        }
    }
}
