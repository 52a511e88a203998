/*
 * Loads tutorial guide step settings from the guide table, keyed by guide id, and returns a step
 * by id, or null. Text and event names stay strings. Display flags, types, direction and the next
 * step id are parsed as integers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public partial class Config
	{
		public class ConfigGuideInfo
		{
            public int guideId;             //引导id
            public int isShowBG;            //是否显示背景 1：显示， 2：隐藏
            public string guideText;        //文本dialog
            public int dialogDir;           //dialog方向 1：上， 2：右
            public float delayTime;         //显示dialog（箭头也一样，有需求的话也可以加）的延迟时间
            public int showFinger;          //是否显示手指 1：显示， 2：隐藏
            public string startEvent;       //出发事件
            public int showType;            //箭头or手指或特效 1代表手指，2代表箭头，3代表特效
            public int maskType;            //描边类型 1代smk用到的框，2代表UI mask扣图，3代表转盘bg镂空的方式，4圆烟雾渐变, 5115 描边闪烁,7 描边内圆
            public int clickType;           //点击行为 1：进入至下一步； 2：执行clickEvent事件
            public string clickEvent;       //具体指向事件
            public int nextId;              //下一步的id
            public int isShowText;          //是否显示文本 1：显示 2：隐藏
        }

        private Dictionary<int, ConfigGuideInfo> guideInfoDic = new Dictionary<int, ConfigGuideInfo>();

        private void LoadConfigGuideInfo()
        {
        	var raw = LoadRawTable("ct_guide");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int guideId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigGuideInfo item = new ConfigGuideInfo();
                item.guideId = guideId;
                // Column names do not always match field names: startEvent comes from "event",
                // clickEvent from "clickAction", isShowBG from "isShowBg" and dialogDir from
                // "DialogPos". Renaming a field needs no table change, but renaming a column does.
                item.guideText = value["guideText"];
                item.startEvent = value["event"];
                item.clickEvent = value["clickAction"];                
                item.showFinger = int.Parse(value["showFinger"]);
                item.showType = int.Parse(value["showType"]);
                item.clickType = int.Parse(value["clickType"]);
                item.isShowText = int.Parse(value["isShowText"]);   
                // Header lookup is case-sensitive, so the column must be spelled exactly
                // "isShowBg"; "isShowBG" would throw KeyNotFoundException.
                item.isShowBG = int.Parse(value["isShowBg"]);    
                item.nextId = int.Parse(value["nextId"]);
                item.dialogDir = int.Parse(value["DialogPos"]); 
                guideInfoDic.Add(guideId, item);
            }
        }

        /// <summary>
        /// Returns the step for one id only; following nextId to later steps is left to the caller.
        /// </summary>
        public static ConfigGuideInfo GetConfigGuideInfo(int id)
        {
            if (inst.guideInfoDic.ContainsKey(id))
            {
                return inst.guideInfoDic[id];
            }
            
            return null;
        }
	}
}
