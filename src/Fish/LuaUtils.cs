/*
 * Bridges C# and the tolua runtime for game scripts. One enabled instance is kept in a static
 * field, and most static helpers reach the Lua state through it, so the component must be enabled
 * before scripts are loaded, called or subscribed. DoFile creates a uniquely keyed Lua instance
 * table per script and records it per GameObject; Call invokes functions on it and RemoveTable
 * releases it. Lua callbacks for C# events and network messages sit in two dictionaries and are
 * dispatched by OnEvent and OnMessage, while Reset drops cached app modules and all those
 * subscriptions.
 */
using System.Collections.Generic;
using System;
using System.Text;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Object = UnityEngine.Object;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Fish
{
    /// <summary>
    /// Lua工具类
    /// </summary>
    [HotFix]
    public class LuaUtils : LuaClient
    {
        /// <summary>
        /// Set in OnEnable and cleared in OnDestroy; the static helpers reach the Lua state and the
        /// callback dictionaries only through it.
        /// </summary>
        private static LuaUtils inst = null;

        /// <summary>
        /// lua table数据
        /// </summary>
        class TableComponent
        {
            /// <summary>
            /// lua文件路径
            /// </summary>
            public string filePath;

            /// <summary>
            /// lua table路径
            /// </summary>
            public string tablePath;

            /// <summary>
            /// lua table
            /// </summary>
            public LuaTable table;
        }

        /// <summary>
        /// 绑定按钮
        /// </summary>
        public static void BindButton(GameObject root, string btnName, LuaFunction func, object obj = null)
        {
            Transform btn = null;
            // A blank or whitespace name binds the root object itself; otherwise the name is a
            // child path looked up under root.
            if (string.IsNullOrWhiteSpace(btnName))
            {
                btn = root.transform;
            }
            else
            {
                btn = root.transform.Find(btnName);
            }
            // A missing child or an object without a Button is skipped silently, so a wrong name
            // gives no error.
            if (btn != null)
            {
                Button b = btn.gameObject.GetComponent<Button>();
                if (b != null)
                {
                    // Each call adds another listener, so binding the same button twice makes one
                    // click call func twice; obj is captured here and passed to func on every
                    // click.
                    b.onClick.AddListener(() =>
                    {
                        func.Call(obj);
                    });
                }
            }
        }

        /// <summary>
        /// 获取物品数量 -1代表没有该物品
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public static int GetItemCount(int itemId)
        {
            BagItemInfo info = Bag.inst.GetItemInfoById(itemId);
            // Returning -1 lets callers tell an item absent from the bag apart from one held with
            // a count of zero.
            if(info == null)
            {
                return -1;
            }
            return info.count;
        }

        /// <summary>
        /// 算倒计时
        /// </summary>
        public static string CalcCountdown(string endTime)
        {
            // endTime must match yyyy-MM-dd HH:mm:ss exactly or ParseExact throws; it is read as
            // local time and compared with DateTime.Now.
            var dtEnd = DateTime.ParseExact(endTime, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            var left = (int)(new TimeSpan(dtEnd.Ticks - DateTime.Now.Ticks).TotalSeconds);
            // An end time that is now or past gives an empty string rather than a zero countdown.
            if (left <= 0)
            {
                return "";
            }
            // Splits the seconds into days, hours, minutes and seconds; for example 90061 seconds
            // gives 1天01:01:01.
            var d = left / 86400;
            left = left % 86400;
            var h = left / 3600;
            left = left % 3600;
            var m = left / 60;
            left = left % 60;
            return string.Format("{0}天{1:D2}:{2:D2}:{3:D2}", d, h, m, left);
        }

        /// <summary>
        /// 获取第几周的剩余时间
        /// </summary>
        public static string CalcWeekLeft(string startTime, int week)
        {
            var dtStart = DateTime.ParseExact(startTime, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            // 6048000000000 ticks is one week (7 × 86400 s × 10,000,000 ticks per second), so week
            // 1 starts at startTime and week 2 starts seven days later.
            var ticksStart = dtStart.Ticks + (week - 1) * 6048000000000;
            var ticksEnd = ticksStart + 6048000000000;
            var ticksNow = DateTime.Now.Ticks;
            // Before the week begins the result is empty; once it has ended a configured zero-time
            // string is shown instead.
            if (ticksNow <= ticksStart)
            {
                return "";
            }
            if (ticksNow >= ticksEnd)
            {
                return Config.Str("string_weekzerolefttime");
            }
            var left = (int)(new TimeSpan(ticksEnd - ticksNow).TotalSeconds);
            // Only days and hours reach the configured format; for example 100000 seconds left
            // gives d = 1 and h = 3.
            var d = left / 86400;
            var h = (left % 86400) / 3600;
            return string.Format(Config.Str("string_weeklefttime"), d, h);
        }

        /// <summary>
        /// 获取第几周的剩余时间
        /// </summary>
        public static string CalcDayLeft(string startTime, int week)
        {
            var dtStart = DateTime.ParseExact(startTime, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            // This is the end of the given week, startTime plus week × 7 days, so the result
            // counts down to when that week finishes.
            var ticksStart = dtStart.Ticks + (week - 1) * 6048000000000 + 6048000000000;
            var ticksNow = DateTime.Now.Ticks;
            if (ticksNow >= ticksStart)
            {
                return "";
            }
            var left = (int)(new TimeSpan(ticksStart - ticksNow).TotalSeconds);
            // Partial days round up: 90000 seconds is 1.04 days and shows as 2天, and anything
            // under a day shows as 1天.
            var d = Mathf.CeilToInt(left / 86400f);
            return string.Format("{0}天", d);
        }

        /// <summary>
        /// Recurses depth first so root and every descendant get the same layer.
        /// </summary>
        public static void SetLayer(Transform root, string layerName)
        {
            root.gameObject.layer = LayerMask.NameToLayer(layerName);
            for (int i = 0, n = root.childCount; i < n; i++)
            {
                SetLayer(root.GetChild(i), layerName);
            }
        }

        public static void PopActivity(string tab)
        {
            // showTab is set before the asset sync so the activity popup can read which tab to
            // open once it loads.
            Activity.inst.showTab = tab;
            // Progress is ignored; the popup is loaded only if the activity group sync succeeds.
            Res.SyncGroups((float p) => { }, (bool success) =>
            {
                if (success)
                {
                    UIPopup.Load("ui_activity", "activity");
                }
            }, "activity");
        }

        /// <summary>
        /// base64解码
        /// </summary>
        public static byte[] DecodeBase64(string source)
        {
            return Convert.FromBase64String(source);
        }

        /// <summary>
        /// 获取战争仓库header和footer今日红点标记
        /// </summary>
        public static bool GetWarcraftTipSign(string name)
        {
            // The key joins today's local year, month and day with name, so each name gets a fresh
            // key every day.
            string identity = string.Format("{0}/{1}/{2}_{3}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, name);
            // Any non-empty stored value counts as already seen; the first call of the day stores
            // one and returns true, and later calls that day return false.
            if (PlayerPrefs.GetString(identity, "") == "")//未获取过
            {
                PlayerPrefs.SetString(identity, "nowTime");
                return true;
            }
            return false;
        }

        public static string CalcLeftTime(string endTime)
        {
            // endTime is a Unix timestamp in seconds; int.Parse throws on non-numeric text.
            int _endTime = int.Parse(endTime);
            
            DateTime dt = System.DateTime.Now;
            dt = dt.ToUniversalTime();
            // 621355968000000000 is the Unix epoch in .NET ticks, and dividing by 10,000,000 turns
            // ticks into seconds, so end is the seconds remaining until endTime.
            int end = _endTime - (int)((dt.Ticks - 621355968000000000) / 10000000);
            if (end <= 0)
            {
                return "";
            }
            int d = end / 86400;
            end = end % 86400;
            int h = end / 3600;
            end = end % 3600;
            int m = end / 60;
            end = end % 60;
            // With a day or more left only the day count is shown through the configured string;
            // under a day shows HH:MM:SS on a new line, for example 3725 seconds gives 01:02:05.
            if (d > 0)
            {
                return string.Format(Config.Str("string_Xtian2"), d);
            }
            else
            {
                return string.Format("\n{0:D2}:{1:D2}:{2:D2}", h, m, end);
            }
        }

        #region  事件与消息

        /// <summary>
        /// 监听事件
        /// </summary>
        public static void ListenEvent(string evt, LuaFunction func)
        {
            List<LuaFunction> list;
            // One list of Lua callbacks per event name; a callback already in the list is not
            // added twice.
            if (inst._events.ContainsKey(evt))
            {
                list = inst._events[evt];
            }
            else
            {
                list = new List<LuaFunction>();
                inst._events.Add(evt, list);
            }
            if (!list.Contains(func))
            {
                list.Add(func);
            }
            // The C# OnEvent handler is registered with EventCenter on every call, whether or not
            // the list is new.
            EventCenter.ListenCS(evt, inst.OnEvent);
        }

        /// <summary>
        /// 忽略事件
        /// </summary>
        public static void IgnoreEvent(string evt, LuaFunction func = null)
        {
            // With no func, every Lua callback for the event is dropped and the C# handler is
            // unregistered.
            if (func == null)
            {
                inst._events.Remove(evt);
                EventCenter.IgnoreCS(evt, inst.OnEvent);
            }
            else
            {
                if (!inst._events.ContainsKey(evt))
                {
                    return;
                }
                List<LuaFunction> list = inst._events[evt];
                list.Remove(func);
                // The C# handler is unregistered only once the last Lua callback for the event is
                // gone.
                if (list.Count == 0)
                {
                    inst._events.Remove(evt);
                    EventCenter.IgnoreCS(evt, inst.OnEvent);
                }
            }
        }

        /// <summary>
        /// 触发事件
        /// </summary>
        public static void TriggerEvent(string evt, params object[] args)
        {
            // Goes straight to EventCenter; Lua callbacks receive the args through OnEvent only if
            // the event has been listened to.
            EventCenter.Trigger(evt, args);
        }

        /// <summary>
        /// 监听消息
        /// </summary>
        public static void ListenMessage(string cmd, LuaFunction func)
        {
            // Same scheme as ListenEvent, keyed by network command and registered with NetCenter.
            List<LuaFunction> list;
            if (inst._msgs.ContainsKey(cmd))
            {
                list = inst._msgs[cmd];
            }
            else
            {
                list = new List<LuaFunction>();
                inst._msgs.Add(cmd, list);
            }
            if (!list.Contains(func))
            {
                list.Add(func);
            }
            NetCenter.ListenCS(cmd, inst.OnMessage);
        }

        /// <summary>
        /// 忽略消息
        /// </summary>
        public static void IgnoreMessage(string cmd, LuaFunction func = null)
        {
            // Mirrors IgnoreEvent: a null func drops every callback for cmd, otherwise the
            // NetCenter handler goes only when the list empties.
            if (func == null)
            {
                inst._msgs.Remove(cmd);
                NetCenter.IgnoreCS(cmd, inst.OnMessage);
            }
            else
            {
                if (!inst._msgs.ContainsKey(cmd))
                {
                    return;
                }
                var list = inst._msgs[cmd];
                list.Remove(func);
                if (list.Count == 0)
                {
                    inst._msgs.Remove(cmd);
                    NetCenter.IgnoreCS(cmd, inst.OnMessage);
                }
            }
        }

        /// <summary>
        /// Event name to Lua callbacks; filled by ListenEvent, trimmed by IgnoreEvent and emptied
        /// by Reset.
        /// </summary>
        Dictionary<string, List<LuaFunction>> _events = new Dictionary<string, List<LuaFunction>>();

        /// <summary>
        /// Network command to Lua callbacks, managed the same way by the message methods.
        /// </summary>
        Dictionary<string, List<LuaFunction>> _msgs = new Dictionary<string, List<LuaFunction>>();

        void OnEvent(string evt, object[] arr)
        {
            if (_events.ContainsKey(evt))
            {
                // Dispatch runs over a copy so a callback that listens or ignores during the call
                // does not change the list being iterated.
                var list = new List<LuaFunction>(_events[evt]);
                for (int i = 0, n = list.Count; i < n; i++)
                {
                    list[i].Call(arr);
                }
            }
        }

        void OnMessage(string cmd, object obj)
        {
            if (_msgs.ContainsKey(cmd))
            {
                // Copied for the same reason as in OnEvent; each callback receives the single
                // message object.
                var list = new List<LuaFunction>(_msgs[cmd]);
                for (int i = 0, n = list.Count; i < n; i++)
                {
                    list[i].Call(obj);
                }
            }
        }

        #endregion

        /// <summary>
        /// 组件启用
        /// </summary>
        void OnEnable()
        {
            // Enabling makes this the instance the static helpers use and sets the Lua global
            // FishLua.isHW to false.
            inst = this;
            inst.luaState["FishLua.isHW"] = false;
        }

        void OnDestroy()
        {
            // Afterwards Call and RemoveTable do nothing; helpers that read inst without a check
            // need a live instance.
            inst = null;
        }



        /// <summary>
        /// 开启lua库
        /// </summary>
        protected override void OpenLibs()
        {
            // Base libraries are opened first, then cjson is added on top of them.
            base.OpenLibs();
            OpenCJson();
        }


        public static void InitBundle()
        {
            // Lua files are read from zipped bundles; lua_tolua is registered as a search location
            // before lua_app.
            LuaFileUtils.Instance.beZip = true;
            LoadBundle("lua_tolua");
            LoadBundle("lua_app");
        }

        /// <summary>
        /// 重载bundle
        /// </summary>
        public static void ReloadBundle()
        {
            // 重新初始化整个bundle，保证lua类的定义正确性
            InitBundle();
        }

        /// <summary>
        /// 加载bundle文件
        /// </summary>
        /// <param name="bundleName">bundle文件名</param>
        static void LoadBundle(string bundleName)
        {
            // Loads the asset bundle by name and adds it to the LuaFileUtils search list under
            // that same name.
            AssetBundle bundle = Asset.LoadBundle(bundleName);
            LuaFileUtils.Instance.AddSearchBundle(bundleName, bundle);
        }

        /// <summary>
        /// Only increases, once per successful DoFile, and Reset leaves it as is, so each loaded
        /// script gets a distinct key such as FishLua.insts.table1, then table2.
        /// </summary>
        static int tableIndex = 1;

        /// <summary>
        /// Maps each GameObject to the Lua instances loaded for it; RemoveTable drops the
        /// GameObject once it has none left.
        /// </summary>
        static Dictionary<GameObject, List<TableComponent>> tables = new Dictionary<GameObject, List<TableComponent>>();

        /// <summary>
        /// 加载lua文件
        /// </summary>
        /// <returns>返回加载的table名称</returns>
        public static string DoFile(string filePath, GameObject go)
        {
            // inst must be set; if its Lua state is missing the method returns null without
            // loading anything.
            if (inst.luaState != null)
            {
                // A file can be loaded only once per GameObject; a second attempt logs an error
                // and returns null.
                if (HasTable(go, filePath))
                {
                    Debug.LogError("lua existed");
                    return null;
                }
                List<TableComponent> table;
                tables.TryGetValue(go, out table);
                if(table == null)
                {
                    table = new List<TableComponent>();
                    tables.Add(go, table);
                }
                // index names the slot inside FishLua.insts and instKey is the dotted path to it;
                // tableIndex advances only here, so both use the same number.
                string index = string.Format("table{0}", tableIndex);
                string instKey = string.Format("FishLua.insts.table{0}", tableIndex++);
                // Lua prelude that creates an empty table in FishLua.insts under index and binds
                // it to a local named this; it is handed to DoFile together with the file path.
                string codeString = string.Format("FishLua.insts['{0}'] = {{}}\nlocal this = FishLua.insts['{0}']", index);
                byte[] bytes = Encoding.UTF8.GetBytes(codeString);
                inst.luaState.DoFile(filePath, bytes);
                // The table is read back by its dotted key and stored with the path so GetTable
                // and RemoveTable can find it later.
                var tableObj = inst.luaState.GetTable(instKey);
                TableComponent tc = new TableComponent();
                tc.filePath = filePath;
                tc.tablePath = instKey;
                tc.table = tableObj;
                table.Add(tc);
                // LuaComponent keeps this dotted key as its class name and uses it for Call and
                // RemoveTable.
                return instKey;
            }
            return null;
        }

        /// <summary>
        /// 加载配置表
        /// </summary>
        public static bool HasTable(GameObject go, string filePath)
        {
            List<TableComponent> table;
            tables.TryGetValue(go, out table);
            if(table == null)
            {
                return false;
            }
            for (int i = 0, n = table.Count; i < n; i++)
            {
                // Matches the exact file path only.
                if (table[i].filePath == filePath)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 获取表格
        /// </summary>
        public static LuaTable GetTable(GameObject go, string filePath)
        {
            List<TableComponent> table;
            tables.TryGetValue(go, out table);
            if (table == null)
            {
                return null;
            }
            for (int i = 0, n = table.Count; i < n; i++)
            {
                TableComponent t = table[i];
                // Unlike HasTable, a partial path also matches, so a short name returns the first
                // script in load order whose path contains it.
                if (t.filePath == filePath || t.filePath.Contains(filePath))
                {
                    return t.table;
                }
            }
            return null;
        }

        public static void RemoveTable(GameObject go, string className)
        {
            if (inst == null || inst.luaState == null)
            {
                return;
            }
            List<TableComponent> table;
            tables.TryGetValue(go, out table);
            if (table == null)
            {
                return;
            }
            for (int i = 0, n = table.Count; i < n; i++)
            {
                TableComponent t = table[i];
                // Matched by the key DoFile returned, not by file path; only the first match is
                // removed.
                if (t.tablePath == className)
                {
                    // Setting the Lua global at that key to nil lets Lua release the instance
                    // table.
                    inst.luaState[t.tablePath] = null;
                    table.RemoveAt(i);
                    break;
                }
            }
            // An empty list removes the GameObject key so the dictionary does not keep objects
            // with no scripts.
            if(table.Count == 0)
            {
                tables.Remove(go);
            }
        }

        /// <summary>
        /// 调用lua方法
        /// </summary>
        public static void Call(string func, object obj)
        {
            // Skipped when there is no instance or Lua state, so lifecycle calls after teardown do
            // nothing.
            if (inst != null && inst.luaState != null)
            {
                // func is a dotted Lua path such as FishLua.insts.table1.Start, and obj is passed
                // as its argument.
                inst.CallFunc(func, obj);
            }
        }

        /// <summary>
        /// 重置Lua环境
        /// </summary>
        public static void Reset()
        {
            // Lua snippet clearing package.loaded entries whose names match 'app.' at the start,
            // so the next require loads those modules again.
            var package = @"  for key, value in pairs(package.loaded) do
                        if (string.find(key, 'app.') == 1) then
                            package.loaded[key] = nil
                        end
                    end
                ";
            if (inst.luaState != null)
            {
                inst.luaState.DoString(package, "LuaState.cs");
            }
            // Handlers are unregistered from EventCenter and NetCenter before the dictionaries are
            // cleared, since clearing first would leave no keys to unregister.
            foreach (var e in inst._events)
            {
                EventCenter.IgnoreCS(e.Key, inst.OnEvent);
            }
            foreach (var c in inst._msgs)
            {
                NetCenter.IgnoreCS(c.Key, inst.OnMessage);
            }
            inst._events.Clear();
            inst._msgs.Clear();
        }

        /// <summary>
        /// 购买物品
        /// </summary>
        public static void Buy(string name, int price,
                    string cmd, string action, string paramName = null, int paramValue = -1)
        {
            //拦截点券不足
            if (HandlerPlayerProperty.inst.conch < price)
            {
                // When conch is below price, confirming the dialog opens the shop with "conch" and
                // nothing is bought.
                MessageBox.Inst.Show(() =>
                {
                    Shop.ShowWindow("conch", false);
                }, null, "您的点券不足，是否前往充值？");
                return;
            }
            // Nothing is sent until the player confirms; the cancel action is null.
            string msg = string.Format("您确定消耗{0}点券购买{1}吗？", price, name);
            MessageBox.Inst.Show(() =>
            {
                // Without paramName the request carries only cmd and action, and paramValue is not
                // sent.
                if (paramName != null)
                {
                    NetSender.SendFishMsg(cmd, action, paramName, paramValue);
                }
                else
                {
                    NetSender.SendFishMsg(cmd, action);
                }
            }, null, msg);
        }

        /// <summary>
        /// 购买鱼竿鱼豆锦囊2
        /// </summary>
        public static void BuyFishCoin(int count, int price)
        {
            //拦截点券不足
            if (HandlerPlayerProperty.inst.conch < price)
            {
                // Same balance check as Buy; confirming here also reports a BI event with a fixed
                // id.
                MessageBox.Inst.Show(() =>
                {
                    Shop.ShowWindow("conch", false);
                    BI.Inst.ReportBi(120079);
                }, null, Config.Str("string_dianquanbuzu3"));
                return;
            }
            string msg = string.Format(Config.Str("string_goumaiyuanjingshi"), price);
            MessageBox.Inst.Show(() =>
            {
                // count is what is sent; price only drives the balance check and the prompt.
                NetSender.SendFishMsg("game", "second_anniversary_buy_egg", "buyCount", count);
            }, null, msg);
        }

        /// <summary>
        /// 购买蟠桃2
        /// </summary>
        public static void BuyPeach(int count, int price)
        {
            //拦截点券不足
            if (HandlerPlayerProperty.inst.conch < price)
            {
                // Same flow as BuyFishCoin without the BI report, sending count under the
                // disturb_sky_buy_peach action.
                MessageBox.Inst.Show(() =>
                {
                    Shop.ShowWindow("conch", false);
                }, null, Config.Str("string_dianquanbuzu3"));
                return;
            }
            string msg = string.Format(Config.Str("string_goumaiyuanjingshi"), price);
            MessageBox.Inst.Show(() =>
            {
                NetSender.SendFishMsg("game", "disturb_sky_buy_peach", "count", count);
            }, null, msg);
        }

        // 幸运一击防连点
        public static bool isLuckyStrikeDraw = false;

        // 和风回礼-幸运一击抽奖
        public static void LuckyStrikeDraw(int type)
        {
            // While the flag is set, further draws are ignored, so repeated taps within two
            // seconds send only one request.
            if(!isLuckyStrikeDraw)
            {
                isLuckyStrikeDraw = true;
                NetSender.LuckyStrikeDraw(type);
                // Invoke calls the method named by this string on LuaClient.Instance after 2
                // seconds, so the string must stay in step with the ResetLuckyStrikeDraw name.
                LuaClient.Instance.Invoke("ResetLuckyStrikeDraw", 2f);
            }
        }

        private void ResetLuckyStrikeDraw()
        {
            isLuckyStrikeDraw = false;
        }

        // 和风回礼-幸运一击宝箱领取
        public static void LuckyStrikeBox(int index)
        {
            NetSender.SendFishMsg("game", "second_anniversary_lottery_lock_box_reward", "index", index);
        }

        //数量主题活动设置主题开关
        public static void ThemeSetRemind(int rewardId, bool isOn)
        {
            // Built through a wrapper because this request carries two parameters, while the
            // SendFishMsg calls here pass at most one.
            NetSender.JObjectWrapper wrapper = NetSender.WrapTableMsg("activity_fish", "theme_set_moduletip");
            wrapper.SetParam("theme_exchange_id", rewardId);
            wrapper.SetParam("isOn", isOn);
            NetCenter.Send(wrapper.jobj);
        }

        //数量主题活动领取奖励
        public static void ThemeGet(int taskId)
        {
            NetSender.SendFishMsg("activity_fish", "theme_get_task_reward", "theme_task_id", taskId);
        }

        //数量主题活动兑换零件
        public static void ThemeExchange(int rewardId)
        {
            NetSender.SendFishMsg("activity_fish", "theme_exchange_reward", "theme_exchange_id", rewardId);
        }

        //进入全屏场景
        public static void JumpToNewDice(int diceNum, int baseChip)
        {
            // Loads the dice popup and passes the dice count and base chip to its data component.
            UIPopup.Load<WarcraftDiceSetData>("ui_warcraft", "warcraft_dice").Init(diceNum, baseChip);
        }

        public static void JumpToWarcraftFreeCoinRoulette(int diceNum, int baseChip)
        {
            UIPopup.Load<WarcraftFreeCoinRouletteSetData>("ui_warcraft", "roulette").InitData(diceNum, baseChip);
        }
    }
}
