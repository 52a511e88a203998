/*
 * Per-seat bullet pipeline. Cache queues pending shots, and Fetch releases the oldest once its
 * interval has passed, giving it an id and moving it to the fired map. RemoveFired frees that id.
 * Pending and fired bullets together are capped at 10.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils = Fish.Utils;

namespace Fish
{
public class BulletQueue
{
	private const int maxBullet = 10;

	//发弹间隔计算
	private long lastFireTime;
	private List<BulletInfo> cacheQueue = new List<BulletInfo>();
	private Dictionary<int, BulletInfo> firedQueue = new Dictionary<int, BulletInfo>();
	private IDAllocator idAllocator = new IDAllocator(1, maxBullet * 8);

	public void Reset()
	{
		lastFireTime = 0;
		cacheQueue.Clear();
		firedQueue.Clear();
		idAllocator.Reset();
	}

	public void Cache(int seatId, int bulletId, bool isFury, int weaponId, int multiple,
		int costGold, float interval, int fishId, Vector2 ptUI)
	{
		// The cap counts both pending and fired bullets, so extra shots are silently dropped.
		if (cacheQueue.Count + firedQueue.Count >= maxBullet)
			return;

		BulletInfo info = new BulletInfo(seatId, bulletId, isFury, weaponId, multiple,
			costGold, interval, fishId, ptUI);
		cacheQueue.Add(info);
	}

	public BulletInfo Fetch()
	{
		if (cacheQueue.Count == 0)
			return null;

		BulletInfo info = cacheQueue[0];

		long tick = Utils.Tick;
		// interval is in seconds, e.g. 0.2 after a shot at tick 1000 allows the next at tick 1200
		// or later.
		if (lastFireTime + (long)(info.interval * 1000) > tick)
			return null;

		// The timestamp is updated and the bullet dequeued before id allocation. A failed
		// allocation (0) therefore drops that bullet.
		lastFireTime = tick;
		cacheQueue.RemoveAt(0);

		// A bulletId of 0 means one is assigned here; a nonzero id is kept as given.
		if (info.bulletId == 0)
		{
			int bulletId = idAllocator.Alloc();
			if (bulletId == 0)
			{
				return null;
			}
			info.bulletId = bulletId;
		}
		firedQueue[info.bulletId] = info;
		return info;
	}

	/// <summary>
	/// 删除缓存
	/// </summary>
	public void RemoveCache(int fishId)
	{
		// Iterates backwards so RemoveAt does not skip the element after a removed one.
		for (int i = cacheQueue.Count - 1; i >= 0; i--)
		{
			BulletInfo info = cacheQueue[i];
			if (info.fishId == fishId)
			{
				cacheQueue.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// 删除已经发射的子弹
	/// </summary>
	/// <param name="bulletId"></param>
	public void RemoveFired(int bulletId)
	{
		idAllocator.Free(bulletId);
		firedQueue.Remove(bulletId);
	}

	/// <summary>
	/// 清除还没有发射的子弹
	/// </summary>
	public void ClearReady()
	{
		cacheQueue.Clear();
	}

	public int GetReadyLength()
	{
		return cacheQueue.Count;
	}

	public int GetFireCount()
	{
		return firedQueue.Count;
	}
}
}
