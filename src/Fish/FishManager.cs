/*
 * Keeps the queue of fish waiting to enter the scene, sorted by ascending enterTime. The
 * constructor and SyncFish pass each group of a table message to Cache. Cache expands a track into
 * one FishWave per wave, drops dead fish and waves already gone, and inserts the rest in time
 * order. Fetch pops the head once its enterTime is reached, so a caller polls it with the current
 * elapsed time. Freeze and Unfreeze adjust pending entries around a freeze, and the lookup and
 * delete methods act on the same list by fish id or resource id.
 */
using System.Collections.Generic;
using Fish;

namespace Fish
{
    public class FishManager
    {
		/// <summary>
		/// Kept sorted by ascending enterTime. Cache is the only method that inserts, and Fetch
		/// relies on the head being the earliest entry.
		/// </summary>
		private List<FishWave> fishes = new List<FishWave>();

		public FishManager(MsgTableInfo tableInfo)
		{
            for (int i = 0; i < tableInfo.groups.Count; ++i)
            {
                var group = tableInfo.groups[i];
                Cache(group.grpId, group.fishesStartId, group.enT, group.died, tableInfo.frozenTime);
            }
        }

		public void Clear()
		{
			for (int i = 0; i < fishes.Count; ++i)
			{
				FishWave fishInfo = fishes[i];
				// Raises the event once for each queued fish whose fishResId is above 1500 and is
				// neither 1512 nor 1509, so several such fish raise it several times.
				if (fishInfo.fishResId > 1500 && fishInfo.fishResId != 1512 && fishInfo.fishResId != 1509)
				{
					EventCenter.Trigger("special_game_music_end", "bg_boss_coming");
				}
			}
			fishes.Clear();
		}

        public void Cache(string trackFile, int startFishId, double enterTime, List<int> diedFishes, double frozenTime)
        {
            // An unknown track gives null, and then the group adds nothing and raises no event.
            List<Track.Wave> waves = Track.GetWaves(trackFile);
            if (waves == null)
            {
                return;
            }
            double serverTimeElapse = Utils.GetServerTimeElapse(frozenTime);
            for (int i = 0; i < waves.Count; ++i)
            {
                // Fish ids run consecutively from the group's start id, e.g. start 100 and wave
                // index 2 give id 102; died ids are matched against these.
                int fishId = startFishId + i;
                if (diedFishes != null && diedFishes.Contains(fishId))
                {
                    continue;
                }
                Track.Wave wave = waves[i];
                // A wave whose exit time, counted from the group's enterTime, has already passed
                // is skipped.
                if (serverTimeElapse >= enterTime + wave.exitTime)
                {
                    continue;
                }
                // This depends on the wave index, so if the last wave is skipped no entry of this
                // track is marked last.
                bool isLast = i == waves.Count - 1;
                FishWave fishInfo = new FishWave(Utils.GetFishResId(wave.fishResId), fishId, wave.pathId,
                    enterTime + wave.enterTime, frozenTime, isLast);

                // Walks back from the end to the first entry with a strictly smaller enterTime.
                // E.g. times [1,3,3] and a new 3 stop at index 1, giving [1,new 3,3,3], so a new
                // entry goes before existing equal ones.
                int index = fishes.Count;
                for (; index > 0; --index)
                {
                    if (fishes[index - 1].enterTime < fishInfo.enterTime)
                    {
                        break;
                    }
                }
                fishes.Insert(index, fishInfo);
            }
            // track_coming fires only for tracks whose name contains "boss" or equals
            // "bignian_01", and only when died is null or empty.
            if (trackFile.IndexOf("boss") != -1 || trackFile == "bignian_01")
            {
                if (diedFishes == null)
                {
                    EventCenter.Trigger("track_coming", trackFile);
                }
                else
                {
                    if (diedFishes.Count == 0)
                    {
                        EventCenter.Trigger("track_coming", trackFile);
                    }
                }
            }
        }

        /// <summary>
        /// Returns at most one entry per call. It returns null both when the queue is empty and
        /// when the head is not due yet.
        /// </summary>
        public FishWave Fetch(double serverTimeElapse)
		{
			if (fishes.Count == 0)
			{
				return null;
			}
			FishWave fishInfo = fishes[0];
			if (fishInfo.enterTime <= serverTimeElapse)
			{
				fishes.RemoveAt(0);
				return fishInfo;
			}
			return null;
		}

		public void SyncFish(MsgFishSync fishSync)
		{
			// Rebuilds the queue from scratch, so entries that are not in the sync message are
			// dropped.
			Clear();
            for (int i = 0; i < fishSync.groups.Count; ++i)
            {
                var group = fishSync.groups[i];
                // A group whose id starts with "boss_" and already has a died fish is left out
                // entirely; every other group is cached.
                if (!group.grpId.StartsWith("boss_") || group.died == null || group.died.Count <= 0)
                {
                    Cache(group.grpId, group.fishesStartId, group.enT, group.died, fishSync.frozenTime);
                }
            }
        }

		/// <summary>
		/// Only stores the freeze time on each queued entry; enterTime does not change until
		/// Unfreeze.
		/// </summary>
		public void Freeze(double frozenTime)
		{
			for (int i = fishes.Count - 1; i >= 0; --i)
			{
				FishWave fishInfo = fishes[i];
				fishInfo.frozenTime = frozenTime;
			}
		}

		public void Unfreeze(double frozenBgnTime, double frozenEndTime)
		{
			// Every pending entry is pushed later by the freeze length, e.g. a freeze from 100 to
			// 105 adds 5 to each enterTime. The order is kept because all entries shift by the
			// same amount.
			var duration = frozenEndTime - frozenBgnTime;
			for (int i = fishes.Count - 1; i >= 0; --i)
			{
				FishWave fishInfo = fishes[i];
				fishInfo.frozenTime = 0;
				fishInfo.enterTime += duration;
			}
		}

		public FishWave GetByFishId(int fishId)
		{
			for (int i = fishes.Count - 1; i >= 0; --i)
			{
				FishWave fishInfo = fishes[i];
				if (fishInfo.fishId == fishId)
				{
					return fishInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// The result is in reverse list order, latest enterTime first, and is empty when nothing
		/// matches.
		/// </summary>
		public List<FishWave> GetByFishResId(int fishResId)
		{
			var ret = new List<FishWave>();
			for (int i = fishes.Count - 1; i >= 0; --i)
			{
				FishWave fishInfo = fishes[i];
				if (fishInfo.fishResId == fishResId)
				{
					ret.Add(fishInfo);
				}
			}
			return ret;
		}

		/// <summary>
		/// Removes at most one entry: the last matching one in the list.
		/// </summary>
		public void DeleteByFishId(int fishId)
		{
			for (int i = fishes.Count - 1; i >= 0; --i)
			{
				FishWave fishInfo = fishes[i];
				if (fishInfo.fishId == fishId)
				{
					fishes.RemoveAt(i);
					return;
				}
			}
		}

		public void DeleteByFishResId(int fishResId)
		{
			// Iterating backwards keeps the indexes valid while every matching entry is removed.
			for (int i = fishes.Count - 1; i >= 0; --i)
			{
				FishWave fishInfo = fishes[i];
				if (fishInfo.fishResId == fishResId)
				{
					fishes.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Each id removes at most one entry, and ids not in the queue are ignored.
		/// </summary>
		public void DeleteByFishIds(int[] fishIds)
		{
			for (int i = 0, n = fishIds.Length; i < n; ++i)
			{
				int fishId = fishIds[i];
				for (int j = fishes.Count - 1; j >= 0; --j)
				{
					FishWave fishInfo = fishes[j];
					if (fishInfo.fishId == fishId)
					{
						fishes.RemoveAt(j);
						break;
					}
				}
			}
		}
	}
}
