/*
 * Routes bullet operations to one BulletQueue per seat. Seat ids are 1-based, so seat n uses
 * queues[n-1]. With four queues, only seats 1 to 4 are valid, and any other id throws an index
 * exception.
 */
namespace Fish
{
public class BulletManager
{
	private BulletQueue[] queues;

	public BulletManager()
	{
		int cnt = 4;
		queues = new BulletQueue[cnt];
		for (int i = 0; i < cnt; i++)
		{
			queues[i] = new BulletQueue();
		}
	}

	public void Reset(int seatId)
	{
		queues[seatId - 1].Reset();
	}

	/// <summary>
	/// Copies the weapon's id, multiple, cost and interval at cache time, so later weapon changes
	/// do not affect bullets already queued.
	/// </summary>
	public void Cache(int seatId, int bulletId, bool isFury, PlayerInfo.WeaponInfo weaponInfo, int fishId, UnityEngine.Vector2 pt)
	{
        int weaponId = weaponInfo.weaponId;
        int multiple = weaponInfo.multiple;
        int costGold = weaponInfo.costGold;
        float interval = weaponInfo.interval;

		queues[seatId - 1].Cache(seatId, bulletId, isFury, weaponId, multiple, costGold,
			interval, fishId, pt);
	}

	public BulletInfo Fetch(int seatId)
	{
		return queues[seatId - 1].Fetch();
	}

	public void RemoveCache(int seatId, int fishId)
	{
		queues[seatId - 1].RemoveCache(fishId);
	}

	public void RemoveFired(int seatId, int bulletId)
	{
		queues[seatId - 1].RemoveFired(bulletId);
	}

	public void ClearReady(int seatId)
	{
		queues[seatId - 1].ClearReady();
	}

	public int GetReadyLength(int seatId)
	{
		return queues[seatId - 1].GetReadyLength();
	}

	public int GetFireLength(int seatId)
	{
		return queues[seatId - 1].GetFireCount();
	}
}
}
