/*
 * Reads the boss effect table into per-fish records keyed by fish id and serves them through
 * GetConfigBossEffect. Each record holds timing values and effect prefab names. Six timing columns
 * are parsed as floats, the prefab and edge-effect columns stay strings, and dropCannonId is an
 * integer id. The lookup is matched against the fish id key column and yields null for an id with
 * no row.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    partial class Config
    {
        /// <summary>
        /// One row per boss fish. Each normal value and its extend counterpart are read from
        /// separate columns, so the table sets each delay independently.
        /// </summary>
        public class ConfigBossEffect
        {
            public int fishId;
            public float roundTime;                  //时间系数一
            public float extendRoundTime;            //时间系数一延迟
            public float explodeTime;                //时间系数二
            public float extendExplodeTime;          //时间系数二延迟
            public float explodeFishDieDelayTime;    //爆炸时鱼的显示延迟
            public float extendExplodeFishDieDelayTime;    //爆炸时鱼的显示延迟-额外
            public string effectPrefab;              //动态波（普通）特效
            public string explodePrefab;             //最后爆炸特效
            public string carrierPrefab;             //转移特效物体
            public string carrierBallPrefab;         //转移特效物体内的小球
            public string extendEffectPrefab;        //动态波（额外）特效
            public string screenEdgeEffect;          //屏幕边缘特效
            public int dropCannonId;                 //击杀掉落的物品或者炮台Id
        }

        private Dictionary<int, ConfigBossEffect> configBossEffectDic = new Dictionary<int, ConfigBossEffect>();

        private void LoadConfigBossEffect()
        {
        	var raw = LoadRawTable("ct_boss_base_effect");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int fishId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigBossEffect _value = new ConfigBossEffect();
                _value.fishId = fishId;
                // InvariantCulture makes "0.5" parse as one half on every device. Under a locale
                // that uses a comma as the decimal separator, the culture-default overload would
                // reject or misread it.
                _value.roundTime = float.Parse(value["roundTime"], CultureInfo.InvariantCulture);
                _value.extendRoundTime = float.Parse(value["extendRoundTime"], CultureInfo.InvariantCulture);
                _value.explodeTime = float.Parse(value["explodeTime"], CultureInfo.InvariantCulture);
                _value.extendExplodeTime = float.Parse(value["extendExplodeTime"], CultureInfo.InvariantCulture);
                _value.explodeFishDieDelayTime = float.Parse(value["explodeFishDieDelayTime"], CultureInfo.InvariantCulture);
                _value.extendExplodeFishDieDelayTime = float.Parse(value["extendExplodeFishDieDelayTime"], CultureInfo.InvariantCulture);
                _value.effectPrefab = value["effectPrefab"];
                _value.explodePrefab = value["explodePrefab"];
                _value.carrierPrefab = value["carrierPrefab"];
                _value.carrierBallPrefab = value["carrierBallPrefab"];
                _value.extendEffectPrefab = value["extendEffectPrefab"];
                _value.screenEdgeEffect = value["screenEdgeEffect"];
                // dropCannonId is parsed as an integer. An empty cell here throws FormatException
                // and stops loading both this table and every later table in Init.
                _value.dropCannonId = int.Parse(value["dropCannonId"]);
                inst.configBossEffectDic.Add(fishId, _value);
            }
        }

        public static ConfigBossEffect GetConfigBossEffect(int rank)
        {
            if (inst.configBossEffectDic.ContainsKey(rank))
            {
                return inst.configBossEffectDic[rank];
            }
            
            return null;
        }
    }
}
