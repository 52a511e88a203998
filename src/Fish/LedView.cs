/*
 * Scrolls queued text messages across a banner. Each red_led event queues a string and calls Show,
 * which loads the banner prefab on first use. If no message is moving, Show dequeues the next one,
 * rewrites it through TranslateLedText and moves it across. When the move ends, the banner hides
 * and Show runs again, so messages play one after another in arrival order.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 跑马灯
    /// </summary>
    public class LedView : MonoBehaviour
    {
        // 消息队列
        Queue<string> messages = new Queue<string>();

        GameObject led;
        TextMeshProUGUI label;

        void OnEnable()
        {
            EventCenter.Listen("red_led", OnEventLed);
        }

        void OnDisable()
        {
            EventCenter.Ignore("red_led", OnEventLed);
        }

        private void OnEventLed(object[] args)
        {
            var str = (string) args[0];
            messages.Enqueue(str);
            Show();
        }

        /// <summary>
        /// 展示跑马灯
        /// </summary>
        private void Show()
        {
            if (led == null)
            {
                Load();
            }
            
            // 正在展示
            if (led.gameObject.activeSelf)
            {
                // An active banner means a message is still moving; queued ones wait for its end
                // callback.
                return;
            }

            // 有消息
            if (messages.Count > 0)
            {
                led.gameObject.SetActive(true);
                label.text = TranslateLedText(messages.Dequeue());
                // Duration is (width + 560) / 100 seconds while the distance is width + 580: a
                // 440-wide label moves from x 290 to x -730 in 10 seconds.
                var time = (label.preferredWidth + 560) * 0.01f;
                var p1 = new Vector2(290, 0);
                var p2 = new Vector2(-label.preferredWidth - 280 - 10, 0);
                label.transform.localPosition = p1;
                label.gameObject.RunAction(GAction.Sequence(GAction.MoveTo(time, p2), GAction.CallFunc(()=>
                {
                    led.gameObject.SetActive(false);
                    Show();
                })));
            }
        }

        // 加载
        private void Load()
        {
            var obj = Asset.LoadPrefab(transform, "ui_base", "led");
            led = obj.transform.Find("bg").gameObject;
            label = led.transform.Find("mask/label").GetComponent<TextMeshProUGUI>();
        }

        //神器升级跑马灯
        string TranslateLedText(string str)
        {
            string sql;
            sql = @"玩家(.*)，解锁了(.*)级神器(.*)，一瞬间风起云涌，天地变色！";
            string sql2;
            sql2 = @"财神来敲门！(.*)捕获金猪后抽中奖池大奖，瓜分了奖池(\d+)金币";
            System.Text.RegularExpressions.Regex reg;
            reg = new System.Text.RegularExpressions.Regex(sql);
            System.Text.RegularExpressions.Regex reg2;
            reg2 = new System.Text.RegularExpressions.Regex(sql2);
            // A match of the first pattern puts its three captured parts into the localized
            // template, with the third part localized as well. Otherwise a match of the second
            // pattern inserts its two parts, and any other text is returned unchanged.
            System.Text.RegularExpressions.MatchCollection mc = reg.Matches(str);
            if (mc.Count != 0)
            {
                str = string.Format(Config.Str("玩家{0}，解锁了{1}级神器{2}，一瞬间风起云涌，天地变色！"), mc[0].Groups[1],
                    mc[0].Groups[2], Config.Str(mc[0].Groups[3].ToString()));
                return str;
            }
            System.Text.RegularExpressions.MatchCollection mc2 = reg2.Matches(str);
            if (mc2.Count != 0)
            {
                str = string.Format(Config.Str("财神来敲门！{0}捕获金猪后抽中奖池大奖，瓜分了奖池{1}金币"), mc2[0].Groups[1], mc2[0].Groups[2]);
                return str;
            }

            return str;
        }
    }
}
