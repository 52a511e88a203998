/*
 * Keeps a queue of local fish waves sorted by enter time. Cache expands a track file into FishWave
 * entries, skipping dead fish and fish already past their exit. Fetch hands out the earliest fish
 * once the clock reaches its enter time. Freeze and Unfreeze shift the pending fish so that a
 * pause delays them.
 */
using System.Collections.Generic;

namespace Fish
{
    // 单机(新手引导)模式的鱼群: 本地按鱼线生成, 不和服务器同步
    public class FishManagerSingleMode
    {
        private List<FishWave> fishes = new List<FishWave>();

        public void Cache(string trackFile, int startFishId, double enterTime, List<int> diedFishes, double frozenTime)
        {
            List<Track.Wave> waves = Track.GetWaves(trackFile);
            if (waves == null)
            {
                return;
            }
            double serverTimeElapse = Utils.GetServerTimeElapse(frozenTime);
            for (int i = 0; i < waves.Count; ++i)
            {
                // Fish ids run consecutively from startFishId in wave order, so the same track
                // yields the same ids each time.
                int fishId = startFishId + i;
                if (diedFishes != null && diedFishes.Contains(fishId))
                {
                    continue;
                }
                Track.Wave wave = waves[i];
                // A wave whose absolute exit time, enterTime + exitTime, has passed is dropped;
                // with enterTime 100 and exitTime 30 it is skipped at elapse 130.
                if (serverTimeElapse >= enterTime + wave.exitTime)
                {
                    continue;
                }
                FishWave fishInfo = new FishWave(Utils.GetFishResId(wave.fishResId), fishId, wave.pathId,
                    enterTime + wave.enterTime, frozenTime, i == waves.Count - 1);
                int index = fishes.Count;
                // Scans back from the end for the insertion point. The loop stops only on a
                // strictly earlier fish, so a new fish goes before existing ones with an equal
                // enter time.
                for (; index > 0; --index)
                {
                    if (fishes[index - 1].enterTime < fishInfo.enterTime)
                    {
                        break;
                    }
                }
                fishes.Insert(index, fishInfo);
            }
        }

        public FishWave Fetch(double serverTimeElapse)
        {
            // Returns at most one fish per call, so callers repeat until null to take all due
            // fish.
            if (fishes.Count == 0 || fishes[0].enterTime > serverTimeElapse)
            {
                return null;
            }
            FishWave fishInfo = fishes[0];
            fishes.RemoveAt(0);
            return fishInfo;
        }

        // 冰冻: 还没游出的鱼记下冰冻开始时间
        public void Freeze(double frozenTime)
        {
            for (int i = fishes.Count - 1; i >= 0; --i)
            {
                fishes[i].frozenTime = frozenTime;
            }
        }

        // 解冻: 还没游出的鱼推迟冰冻的时长
        public void Unfreeze(double frozenBgnTime, double frozenEndTime)
        {
            var duration = frozenEndTime - frozenBgnTime;
            for (int i = fishes.Count - 1; i >= 0; --i)
            {
                fishes[i].frozenTime = 0;
                // Shifting enterTime by the frozen span, for example 5 seconds, makes a fish due
                // at 40 come out at 45.
                fishes[i].enterTime += duration;
            }
        }

        // 定身(引导里停住鱼群), 与冰冻相同, 只是没有冰冻特效
        public void StopMove(double stopTime)
        {
            Freeze(stopTime);
        }

        public void ContinueMove(double stopBgnTime, double stopEndTime)
        {
            Unfreeze(stopBgnTime, stopEndTime);
        }
    }
}
