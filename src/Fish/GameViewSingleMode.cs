/*
 * Drives the single-player fish scene each frame. While Game.playing is true, Update checks
 * bullet-fish collisions, then spawns fish from Game.fishManagerSingleMode and bullets from
 * Game.bulletManager. Live fish are kept three ways: by id in fishes, in spawn order in fishList,
 * and grouped by priority in fishSorted. Live bullets are kept by seatId*100+bulletId in bullets
 * and also in bulletList, and DelFish and DelBullet keep each pair in step. Hits are gathered
 * first and applied afterwards through BulletHit. Public methods query fish by point, line or area
 * and apply marks, freezing and movement stops to every live fish, and the static inst points at
 * the active instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
	public class GameViewSingleMode : MonoBehaviour
	{
		public Transform fishRoot;
		public Transform bulletRoot;
		/// <summary>
		/// Scratch buffer for CheckCollision. Hits are queued here during the scan and applied
		/// after it, because BulletHit removes bullets from bulletList.
		/// </summary>
		private List<GameViewSingleMode.CollisionInfo> list = new List<GameViewSingleMode.CollisionInfo>();
		/// <summary>
		/// Keyed by seatId * 100 + bulletId, so seat 2 bullet 7 is key 207. The key stays unique
		/// only while bulletId is below 100.
		/// </summary>
		private Dictionary<int, BulletNode> bullets = new Dictionary<int, BulletNode>();
		private List<BulletNode> bulletList = new List<BulletNode>();
		private Dictionary<int, FishNode> fishes = new Dictionary<int, FishNode>();
		private List<FishNode> fishList = new List<FishNode>();
		/// <summary>
		/// Fish grouped by Config priority. The reversed comparer makes iteration run from the
		/// highest priority to the lowest, which sets z order in GenFish and pick order in
		/// GetFishAtPosition and GetFishAtLine.
		/// </summary>
		private SortedDictionary<float, HashSet<FishNode>> fishSorted = new SortedDictionary<float, HashSet<FishNode>>(new GameViewSingleMode.SortedDictionaryComparer());
		private List<int> showMatchMark = new List<int>();
		private List<int> showTargetMark = new List<int>();
		public static GameViewSingleMode inst;
		/// <summary>
		/// False only on the two device models checked in Awake, where collision checks run every
		/// other frame instead of every frame.
		/// </summary>
		private bool notiPhone6 = true;
		/// <summary>
		/// True while every large fish should show the lock mark, so fish spawned later in GenFish
		/// get it too.
		/// </summary>
		private bool showLockMark;
		/// <summary>
		/// Snapshot of one hit, taken during the scan so the bullet's data is still available after
		/// the bullet is removed.
		/// </summary>
		private struct CollisionInfo
		{
			public int seatId;
			public int bulletId;
			public int fishId;
			public Vector2 bulletDir;
			public CollisionInfo(int seatId, int bulletId, int fishId, Vector2 bulletDir)
			{
				this.seatId = seatId;
				this.bulletId = bulletId;
				this.fishId = fishId;
				this.bulletDir = bulletDir;
			}
		}
		/// <summary>
		/// Tests each collidable bullet's world position against fish in fishList order. A bullet
		/// registers at most one hit, on the first fish that contains it.
		/// </summary>
		private void CheckCollision()
		{
			for (int i = 0; i < this.bulletList.Count; i++)
			{
				BulletNode bulletNode = this.bulletList[i];
				if (bulletNode.enableCollide)
				{
					for (int j = 0; j < this.fishList.Count; j++)
					{
						FishNode fishNode = this.fishList[j];
						if (fishNode.CheckCollision(bulletNode.cachedTrans.position))
						{
							this.list.Add(new GameViewSingleMode.CollisionInfo(bulletNode.seatId, bulletNode.bulletId, fishNode.fishId, bulletNode.dir));
							break;
						}
					}
				}
			}
			// Hits are applied only after the scan because BulletHit shrinks bulletList. The count
			// is captured before the loop starts.
			if (this.list.Count > 0)
			{
				for (int k = 0, count = this.list.Count; k < count; k++)
				{
					GameViewSingleMode.CollisionInfo collisionInfo = this.list[k];
					this.BulletHit(collisionInfo.seatId, collisionInfo.bulletId, collisionInfo.fishId, collisionInfo.bulletDir);
				}
				// Cleared so the shared buffer starts empty on the next call.
				this.list.Clear();
			}
		}
		/// <summary>
		/// Pulls up to 20 due waves per call, using elapsed server time. Nothing spawns while the
		/// freeze skill is active.
		/// </summary>
		private void GenFish()
		{
			if (Game.play.isSkillFrozen)
			{
				return;
			}
			int num = 20;
		    double num1 = Utils.GetServerTimeElapse(0);
			while (num-- > 0)
			{
				FishWave fishWave = Game.fishManagerSingleMode.Fetch(num1);
				// A null wave means nothing is due. A wave whose fishId is already live also ends
				// spawning for this call.
				if (fishWave == null || this.fishes.ContainsKey(fishWave.fishId))
				{
					break;
				}
				// Waves that fail Path.CheckTime get no node, and the loop moves on to the next
				// fetch.
				if (Path.CheckTime(fishWave.pathId, fishWave.enterTime, fishWave.frozenTime))
				{
					FishNode fishNode = Asset.LoadPrefab<FishNode>(this.fishRoot, "fish", Utils.GetFishResId(fishWave.fishResId).ToString());
					// Falls back to prefab 1101 when the fish's own resource does not load.
					if (fishNode == null)
					{
						fishNode = Asset.LoadPrefab<FishNode>(this.fishRoot, "fish", "1101");
					}
					fishNode.Init(Utils.GetFishResId(fishWave.fishResId), fishWave.fishId, fishWave.pathId, fishWave.enterTime, fishWave.frozenTime, true);
                    // Matches SetFishLockMark: while a global lock mark is showing, new fish with
                    // fishResId above 1200 are marked as well.
                    if (showLockMark && fishWave.fishResId > 1200)
					{
						fishNode.SetLockMark(false);
					}
					if (this.showMatchMark.Contains(fishWave.fishResId))
					{
						fishNode.SetMatchMark();
					}
					if (this.showTargetMark.Contains(fishWave.fishResId))
					{
						fishNode.SetTargetMark();
					}
					this.fishes[fishNode.fishId] = fishNode;
					this.fishList.Add(fishNode);
					float fishPriority = Config.GetFishPriority(fishNode.fishResId);
					if (!this.fishSorted.ContainsKey(fishPriority))
					{
						this.fishSorted[fishPriority] = new HashSet<FishNode>();
					}
					this.fishSorted[fishPriority].Add(fishNode);
					// Recomputes z for every live fish. The running total grows by a fish's zDepth
					// both before and after SetZ, so depths 1, 2 and 1 in priority order give z
					// values 1, 4 and 7.
					float num2 = 0f;
					foreach (HashSet<FishNode> current in fishSorted.Values)
					{
						foreach (FishNode current2 in current)
						{
							num2 += current2.zDepth;
							current2.SetZ(num2);
							num2 += current2.zDepth;
						}
					}
					EventCenter.Trigger("fish_new", new object[]
					{
						fishWave.fishId,
						fishWave.fishResId,
						fishWave.isLastWave,
						fishWave
					});
				}
			}
		}
		/// <summary>
		/// For each seat 1 to 4 that has a player, handles the bullet fetched from the bullet
		/// manager this frame. It charges the weapon cost, aims the battery, raises the fire events
		/// and spawns the node.
		/// </summary>
		private void GenBullet()
		{
			for (int i = 1; i <= 4; i++)
			{
				PlayerInfo playerInfo = Game.players.Get(i);
				if (playerInfo != null)
				{
					BulletInfo bulletInfo = Game.bulletManager.Fetch(i);
					// Only bullets whose aim point is still (0,0) are processed here.
					if (bulletInfo != null && bulletInfo.ptUI.x == 0f && bulletInfo.ptUI.y == 0f)
					{
						// A locked bullet is retargeted to the local player's lockFishId. If that
						// fish has no position, the bullet is dropped before any gold is charged.
						if (bulletInfo.fishId > 0)
						{
							bulletInfo.fishId = Game.players.me.lockFishId;
							bulletInfo.ptUI = GetFishPosUI(bulletInfo.fishId);
							if (bulletInfo.ptUI.x == 0f && bulletInfo.ptUI.y == 0f)
							{
								Game.bulletManager.RemoveFired(i, bulletInfo.bulletId);
								continue;
							}
							Game.play.lastFirePtUI = bulletInfo.ptUI;
						}
						else
						{
							// An unlocked bullet reuses the last fire point, which is seeded with
							// this seat's cannon position the first time.
							if (Game.play.lastFirePtUI.x == 0f && Game.play.lastFirePtUI.y == 0f)
							{
								int relativeSeat = Position.GetRelativeSeat(Game.seatId);
								Game.play.lastFirePtUI = Position.GetCannonPositionUI(relativeSeat);
							}
							bulletInfo.ptUI = Game.play.lastFirePtUI;
						}
						int costGold = playerInfo.curWeapon.costGold;
						// Seat 1 updates the local gold display and the property handler. Other
						// seats only announce their new total.
						if (i == 1)
						{
							playerInfo.gold -= costGold;
							Me.SetGold(playerInfo.gold);
							HandlerPlayerProperty.inst.SubtractGold(costGold);
						}
						else
						{
							playerInfo.gold -= costGold;
							EventCenter.Trigger("gold_info_change", new object[]
							{
								playerInfo.userId,
								playerInfo.gold
							});
						}
						// Gold has already been spent at this point, so if the lock target has
						// since vanished the bullet is dropped after the charge.
						FishNode fishNode = null;
						if (bulletInfo.fishId > 0)
						{
							this.fishes.TryGetValue(bulletInfo.fishId, out fishNode);
							if (fishNode == null)
							{
								Game.bulletManager.RemoveFired(i, bulletInfo.bulletId);
								continue;
							}
							bulletInfo.ptUI = GetFishPosUI(bulletInfo.fishId);
							if (bulletInfo.ptUI.x == 0f && bulletInfo.ptUI.y == 0f)
							{
								Game.bulletManager.RemoveFired(i, bulletInfo.bulletId);
								continue;
							}
						}
						EventCenter.Trigger("rotate_battery", new object[]
						{
							playerInfo.userId,
							bulletInfo.ptUI
						});
						EventCenter.Trigger("fire_battery", new object[]
						{
							playerInfo.userId
						});
						EventCenter.Trigger("player_fire", new object[]
						{
							playerInfo.userId
						});
						// Any existing node with the same key is removed without the hit animation
						// before its replacement is created.
						int num = bulletInfo.seatId * 100 + bulletInfo.bulletId;
						if (this.bullets.ContainsKey(num))
						{
							BulletNode bulletNode = this.bullets[num];
							this.DelBullet(bulletNode);
							bulletNode.Die(false);
						}
						Vector2 pt = Position.UI2View(Position.ConvertPtUI(bulletInfo.ptUI));
						// The prefab name always comes from cannon 1's config, picking fury_bullet
						// or fire_bullet by bulletInfo.isFury.
						Config.Cannon cannon = Config.GetCannon(1);
						string resName = bulletInfo.isFury ? cannon.fury_bullet : cannon.fire_bullet;
                        BulletNode bulletNode2 = Asset.LoadPrefab<BulletNode>(bulletRoot, "ui_fire", resName);
                        bulletNode2.Init(bulletInfo.seatId, bulletInfo.bulletId,  bulletInfo.weaponId, pt, fishNode);
						this.bullets[num] = bulletNode2;
						this.bulletList.Add(bulletNode2);
					}
				}
			}
		}
		/// <summary>
		/// Sets the static inst and flags the two listed device models for halved collision checks.
		/// </summary>
		private void Awake()
		{
			RobotModel.Inst.Init();
			inst = this;
			string text = SystemInfo.deviceModel;
			this.notiPhone6 = (!text.Equals("iPhone7,2") && !text.Equals("iPhone7,1"));
		}
		private void OnDestroy()
		{
			RobotModel.Inst.Release();
			inst = null;
		}
		private void Start()
		{
		}
		private void OnMsgCatchFailed(object obj)
		{
		}
		/// <summary>
		/// Collisions are checked before spawning, so new fish and bullets are first tested on the
		/// next frame.
		/// </summary>
		private void Update()
		{
			if (!Game.playing)
			{
				return;
			}
			// On the flagged devices, collision runs only on even frame counts.
			if (this.notiPhone6 || Time.frameCount % 2 == 0)
			{
				this.CheckCollision();
			}
			this.GenFish();
			this.GenBullet();
		}
		/// <summary>
		/// Switches every bullet that is homing on this fish to free movement.
		/// </summary>
		private void ReleasLock(FishNode fishNode)
		{
			for (int i = this.bulletList.Count - 1; i >= 0; i--)
			{
				BulletNode bulletNode = this.bulletList[i];
				if (bulletNode.fishNode == fishNode)
				{
					bulletNode.MoveFreely();
				}
			}
		}
		/// <summary>
		/// Removes the node from both bullet collections only if its key is still present. It does
		/// not destroy the node, so callers call Die themselves.
		/// </summary>
		private void DelBullet(BulletNode bulletNode)
		{
			int num = bulletNode.seatId * 100 + bulletNode.bulletId;
			if (this.bullets.ContainsKey(num))
			{
				this.bullets.Remove(num);
				this.bulletList.Remove(bulletNode);
			}
		}
		/// <summary>
		/// Frees homing bullets first, then drops the fish from all three collections. An emptied
		/// priority set stays in fishSorted.
		/// </summary>
		private void DelFish(FishNode fishNode)
		{
			this.ReleasLock(fishNode);
			this.fishes.Remove(fishNode.fishId);
			this.fishList.Remove(fishNode);
			float fishPriority = Config.GetFishPriority(fishNode.fishResId);
			if (this.fishSorted.ContainsKey(fishPriority))
			{
				this.fishSorted[fishPriority].Remove(fishNode);
			}
		}
		/// <summary>
		/// Raises the hit event and removes the bullet. The fish plays its hit reaction only for
		/// bullets from the local seat, and unknown fish ids are skipped.
		/// </summary>
		public void BulletHit(int seatId, int bulletId, int fishId, Vector2 bulletDir)
		{
			EventCenter.Trigger("inner_bullet_hit_fish", new object[]
			{
				seatId,
				bulletId,
				fishId,
				bulletDir
			});
			this.BulletDie(seatId, bulletId);
			if (this.fishes.ContainsKey(fishId))
			{
				FishNode fishNode = this.fishes[fishId];
				if (seatId == Game.seatId)
				{
					fishNode.OnBulletHit();
				}
			}
		}
		/// <summary>
		/// A bulletId of 0 removes every bullet of the seat through Die(false). A single bullet
		/// dies with Die(true). Nothing happens once Game.playing is false.
		/// </summary>
		public void BulletDie(int seatId, int bulletId = 0)
		{
			if (!Game.playing)
			{
				return;
			}
			Game.bulletManager.RemoveFired(seatId, bulletId);
			if (bulletId == 0)
			{
				// Matches are copied out first because DelBullet removes them from bulletList.
				List<BulletNode> list = new List<BulletNode>();
				for (int i = 0, count = this.bulletList.Count; i < count; i++)
				{
					BulletNode bulletNode = this.bulletList[i];
					if (bulletNode.seatId == seatId)
					{
						list.Add(bulletNode);
					}
				}
				for (int j = 0, count = list.Count; j < count; j++)
				{
					BulletNode bulletNode = list[j];
					this.DelBullet(bulletNode);
					bulletNode.Die(false);
				}
				return;
			}
			int num = seatId * 100 + bulletId;
			if (this.bullets.ContainsKey(num))
			{
				BulletNode bulletNode2 = this.bullets[num];
				this.DelBullet(bulletNode2);
				bulletNode2.Die(true);
			}
		}
		/// <summary>
		/// The fish stays tracked; only bullets homing on it are released.
		/// </summary>
		public void FishOutScreen(int fishId)
		{
			if (this.fishes.ContainsKey(fishId))
			{
				FishNode fishNode = this.fishes[fishId];
				this.ReleasLock(fishNode);
			}
		}
		/// <summary>
		/// Raises fish_die while the node is still registered, then unregisters the fish before its
		/// death plays.
		/// </summary>
		public void FishDie(int fishId, int reason, int seatId = 0, List<MsgCommonItem> items = null, float dirx = 0f, float diry = 0f)
		{
			if (this.fishes.ContainsKey(fishId))
			{
				FishNode fishNode = this.fishes[fishId];
				EventCenter.Trigger("fish_die", new object[]
				{
					fishId,
					fishNode.fishResId,
					reason
				});
				this.DelFish(fishNode);
				fishNode.Die(reason, seatId, items, dirx, diry);
			}
		}
		public FishView GetFishByFishId(int fishId)
		{
			FishNode fishNode;
			if (this.fishes.TryGetValue(fishId, out fishNode))
			{
				return fishNode.fishView;
			}
			return null;
		}
		/// <summary>
		/// Returns the highest-priority fish that contains the view point, or 0 when none does.
		/// Within one priority, the order is the HashSet's.
		/// </summary>
		public int GetFishAtPosition(Vector2 ptView)
		{
			foreach (HashSet<FishNode> current in this.fishSorted.Values)
			{
				foreach (FishNode current2 in current)
				{
					if (current2.CheckCollision(ptView))
					{
						return current2.fishId;
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Every fish the segment touches, listed in priority order.
		/// </summary>
		public List<int> GetFishAtLine(Vector2 ptA, Vector2 ptB, float width)
		{
			List<int> list = new List<int>();
			foreach (HashSet<FishNode> current in this.fishSorted.Values)
			{
				foreach (FishNode current2 in current)
				{
					if (current2.CheckCollision(ptA, ptB, width))
					{
						list.Add(current2.fishId);
					}
				}
			}
			return list;
		}
		public List<FishNode> GetFishesInScreen()
		{
			List<FishNode> list = new List<FishNode>();
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				FishNode fishNode = this.fishList[i];
				if (fishNode.controller.isInScreen)
				{
					list.Add(fishNode);
				}
			}
			return list;
		}
		/// <summary>
		/// Builds an n by n grid with n = (int)(radius*2/interval) and index offsets starting at
		/// -n/2. For example, radius 3 and interval 2 give n = 3 and offsets -2, 0 and 2. Each fish
		/// of fishType 2 or lower claims the first point within interval/2 and removes that point,
		/// so one point selects at most one fish.
		/// </summary>
		public List<int> GetFishesInRangeEvenly(Vector2 ptWorld, float radius, float interval)
		{
			List<Vector2> list = new List<Vector2>();
			float num = ptWorld.x;
			float num2 = ptWorld.y;
			int num3 = (int)(radius * 2f / interval);
			int num4 = num3;
			for (int i = 0; i < num3; i++)
			{
				int num5 = i - num3 / 2;
				for (int j = 0; j < num4; j++)
				{
					int num6 = j - num4 / 2;
					Vector2 item = new Vector2(num + (float)num5 * interval, num2 + (float)num6 * interval);
					list.Add(item);
				}
			}
			List<int> list2 = new List<int>();
			for (int k = 0, count = this.fishList.Count; k < count; k++)
			{
				FishNode fishNode = this.fishList[k];
				if (!list2.Contains(fishNode.fishId) && Config.GetFish(fishNode.fishResId).fishType <= 2)
				{
					for (int l = 0; l < list.Count; l++)
					{
						if (fishNode.CheckInRange(list[l], interval / 2f))
						{
							list2.Add(fishNode.fishId);
							list.RemoveAt(l);
							break;
						}
					}
				}
			}
			return list2;
		}
		/// <summary>
		/// Vector2.zero means the fish is unknown, and GenBullet treats (0,0) as having no target.
		/// </summary>
		public Vector2 GetFishPosUI(int fishId)
		{
			if (this.fishes.ContainsKey(fishId))
			{
				return Position.View2UI(Position.ConvertPtView(this.fishes[fishId].GetAnchor()));
			}
			return Vector2.zero;
		}
		/// <summary>
		/// A fishId of 0 marks every fish with fishResId above 1200 except excludeFishId, and keeps
		/// showLockMark set when isAnim is false so new spawns follow. A nonzero id marks just that
		/// fish.
		/// </summary>
		public void SetFishLockMark(int fishId = 0, bool isAnim = false, int excludeFishId = 0)
		{
			EventCenter.Trigger("set_lock_mark", new object[]
			{
				fishId
			});
			this.showLockMark = (fishId == 0 && !isAnim);
			if (fishId == 0)
			{
				for (int i = 0, count = this.fishList.Count; i < count; i++)
				{
					FishNode fishNode = this.fishList[i];
					if (fishNode.fishId != excludeFishId && fishNode.fishResId > 1200)
					{
						fishNode.SetLockMark(false);
					}
				}
			}
			else if (this.fishes.ContainsKey(fishId))
			{
				this.fishes[fishId].SetLockMark(isAnim);
			}
		}
		public void ClearFishLockMark()
		{
			this.showLockMark = false;
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				this.fishList[i].ClearLockMark();
			}
		}
		/// <summary>
		/// The ids are remembered so that fish spawned later in GenFish also get the mark.
		/// </summary>
		public void SetMatchMark(List<int> fishResIds)
		{
			this.showMatchMark.Clear();
			this.showMatchMark.AddRange(fishResIds);
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				FishNode fishNode = this.fishList[i];
				if (fishResIds.Contains(fishNode.fishResId))
				{
					fishNode.SetMatchMark();
				}
			}
		}
		public void ClearMatchMark()
		{
			this.showMatchMark.Clear();
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				this.fishList[i].ClearMatchMark();
			}
		}
		/// <summary>
		/// The ids are remembered for later spawns, as in SetMatchMark.
		/// </summary>
		public void SetTargetMark(List<int> fishResIds)
		{
			this.showTargetMark.Clear();
			this.showTargetMark.AddRange(fishResIds);
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				FishNode fishNode = this.fishList[i];
				if (fishResIds.Contains(fishNode.fishResId))
				{
					fishNode.SetTargetMark();
				}
			}
		}
		public void ClearTargetMark()
		{
			this.showTargetMark.Clear();
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				this.fishList[i].ClearTargetMark();
			}
		}
		public void Freeze()
		{
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				this.fishList[i].Freeze();
			}
		}
        public void Unfreeze(double frozenBgnTime, double frozenEndTime)
		{
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				this.fishList[i].Unfreeze(frozenBgnTime, frozenEndTime);
			}
		}
		/// <summary>
		/// Uses server time in whole seconds. frozenBgnTime keeps its first value if already set,
		/// so repeated calls do not move the start.
		/// </summary>
		public void StopMove()
		{
            int num = (int)(Utils.GetServerNowTime() / 1000L);
			Game.fishManagerSingleMode.StopMove(num);
			Game.play.isSkillFrozen = true;
			if (Game.play.frozenBgnTime == 0.0)
			{
				Game.play.frozenBgnTime = (double)num;
			}
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				this.fishList[i].StopMove();
			}
		}
		/// <summary>
		/// The manager resumes from the stored frozenBgnTime to now, while each fish uses the
		/// passed times. The stored start is then cleared.
		/// </summary>
		public void ContinueMove(double frozenBgnTime, double frozenEndTime)
		{
			int num = (int)(Utils.GetServerNowTime() / 1000L);
			Game.fishManagerSingleMode.ContinueMove(Game.play.frozenBgnTime, num);
			Game.play.isSkillFrozen = false;
			Game.play.frozenBgnTime = 0.0;
			for (int i = 0, count = this.fishList.Count; i < count; i++)
			{
				this.fishList[i].ContinueMove(frozenBgnTime, frozenEndTime);
			}
		}
		/// <summary>
		/// Reverses float order so that larger priorities come first.
		/// </summary>
		private class SortedDictionaryComparer : IComparer<float>
		{
			public int Compare(float x, float y)
			{
				if (x > y)
				{
					return -1;
				}
				if (x < y)
				{
					return 1;
				}
				return 0;
			}
		}
	}
}
