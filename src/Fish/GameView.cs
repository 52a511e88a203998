/*
 * Per-scene hub for the multi-seat fish game. Each Update during play checks bullet-fish
 * collisions, then spawns fish from Game.fishManager and bullets from Game.bulletManager. Fish
 * live in three collections kept in step (fishes by id, fishList and fishSorted by descending
 * priority). Bullets live in two (bullets by key and bulletList). GenFish and GenBullet add to
 * these collections, while DelFish and DelBullet remove from them. Fish controllers call back
 * through the static inst when a fish leaves the screen or its path ends. Lock, match and target
 * settings are stored, so fish spawned later get the same marks.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameView : MonoBehaviour
    {
        /// <summary>
        /// 类似单例，方便与子脚本通信
        /// </summary>
        public static GameView inst;
        /// <summary>
        /// 鱼的图片素材根节点
        /// </summary>
        public Transform fishRoot;
        /// <summary>
        /// 玩家的子弹根节点
        /// </summary>
        public Transform bulletRoot;

        /// <summary>
        /// 碰撞检测缓存
        /// </summary>
        List<CollisionInfo> list = new List<CollisionInfo>();
        /// <summary>
        /// 保持所有已发射的子弹[key = seatId * 100 + bulletId, value=BulletNode]
        /// </summary>
        Dictionary<int, BulletNode> bullets = new Dictionary<int, BulletNode>();
        /// <summary>
        /// 子弹实例：子弹节点列表[BulletNode]
        /// </summary>
        List<BulletNode> bulletList = new List<BulletNode>();
        // 场内所有的鱼[key = fishId, value=FishNode] (鱼实例)
        Dictionary<int, FishNode> fishes = new Dictionary<int, FishNode>();
        // List<FishNode>:全部鱼实例列表
        List<FishNode> fishList = new List<FishNode>();

        // 按层次排序：从大到小
        SortedDictionary<float, HashSet<FishNode>> fishSorted = new SortedDictionary<float, HashSet<FishNode>>(new SortedDictionaryComparer());

        // 是否对新生成的boss鱼显示锁定标志
        private bool showLockMark = false;
        // 需要显示匹配标志的鱼资源id
        private List<int> showMatchMark = new List<int>();
        // 需要显示目标标志的鱼资源id
        private List<int> showTargetMark = new List<int>();

        /// <summary>
        /// 判断设备是否是iphone6(iphone6无法保持高帧数，对碰撞检测代码进行的特殊处理)
        /// </summary>
        private bool notiPhone6 = true;

        /// <summary>
        /// 子弹命中鱼的处理
        /// </summary>
        public void BulletHit(int seatId, int bulletId, int fishId, Vector2 bulletDir)
        {
            // The event fires and the bullet is removed for every seat; only hits from the local
            // player play the fish's hit effect, and only if the fish still exists.
            EventCenter.Trigger("inner_bullet_hit_fish", seatId, bulletId, fishId, bulletDir);
            this.BulletDie(seatId, bulletId);
            if (fishes.ContainsKey(fishId))
            {
                FishNode fish = fishes[fishId];
                if (seatId == Game.seatId)
                {
                    fish.OnBulletHit();
                }
            }
        }

        /// <summary>
        /// 销毁子弹
        /// </summary>
        public void BulletDie(int seatId, int bulletId = 0)
        {
            // Does nothing outside play; bulletId 0 means every bullet of the seat.
            if (!Game.playing)
            {
                return;
            }
            Game.bulletManager.RemoveFired(seatId, bulletId);
            if (bulletId == 0)
            {
                // 本座位所有的子弹都要销毁
                List<BulletNode> bulletList = new List<BulletNode>();
                // Matches are gathered into a separate list first, because DelBullet removes from
                // this.bulletList, which this loop walks by index.
                for (int i = 0, size = this.bulletList.Count; i < size; i++)
                {
                    BulletNode item = this.bulletList[i];
                    if (item.seatId == seatId)
                    {
                        bulletList.Add(item);
                    }
                }
                for (int i = 0, size = bulletList.Count; i < size; i++)
                {
                    BulletNode item = bulletList[i];
                    DelBullet(item);
                    item.Die(false);
                }
            }
            else
            {
                // Same key as GenBullet: e.g. seat 2 bullet 7 gives 207; keys stay distinct only
                // while bulletId stays below 100. An unknown key is ignored.
                int key = seatId * 100 + bulletId;
                if (bullets.ContainsKey(key))
                {
                    BulletNode bulletNode = bullets[key];
                    DelBullet(bulletNode);
                    bulletNode.Die(true);
                }
            }
        }

        /// <summary>
        /// 同步情况下不应有差异。如果出现差异，以服务器的情况为准。
        /// </summary>
        public void SyncFish(MsgFishSync fishSync)
        {
            // Kills only fish this view still holds; ids already gone are ignored, and any that
            // were removed are logged and reported as a difference.
            List<int> fishIds = new List<int>();
            List<MsgFishSync.Group> groups = fishSync.groups;
            for (int i = 0, size = groups.Count; i < size; i++)
            {
                List<int> died = groups[i].died;
                for (int j = 0, size2 = died.Count; j < size2; j++)
                {
                    int fishId = died[j];
                    if (fishes.ContainsKey(fishId))
                    {
                        fishIds.Add(fishId);
                        // 必须先获取鱼实例中的参数再从鱼实例集合中删除该实例对象，不然会丢失参数
                        FishNode fishNode = fishes[fishId];
                        // Same order as FishDie: event, then removal from the collections, then
                        // the node's death.
                        EventCenter.Trigger("fish_die", fishId, fishNode.fishResId, (int)FishDieReason.ReachPathEnd);
                        DelFish(fishNode);
                        fishNode.Die((int)FishDieReason.ReachPathEnd);
                    }
                }
            }
            if (fishIds.Count > 0)
            {
                string fishStr = string.Join(",", fishIds);
                Debug.LogWarningFormat("Sync Fish Diff:{0}", fishStr);
                BI.Inst.ReportBi(120202, "diff", fishStr);
            }
        }

        // 鱼离开屏幕
        public void FishOutScreen(int fishId)
        {
            // Bullets locked on a fish that leaves the screen fly freely from now on; the fish
            // itself stays in the collections.
            if (fishes.ContainsKey(fishId))
            {
                FishNode fishNode = fishes[fishId];
                // 遍历检查一次锁定这个鱼节点的子弹，将其解锁
                ReleasLock(fishNode);
            }
        }

        // 鱼离开路径终点或者死亡
        public void FishDie(int fishId, int reason, int seatId=0, List<MsgCommonItem> items=null, float dirx=0, float diry=0)
        {
            // Unknown ids still reach the fishManager deletion below.
            if (fishes.ContainsKey(fishId))
            {
                FishNode fishNode = fishes[fishId];
                EventCenter.Trigger("fish_die", fishId, fishNode.fishResId, reason);
                DelFish(fishNode);
                // 必须先获取鱼实例中的参数再从鱼实例集合中删除该实例对象，不然会丢失参数
                fishNode.Die(reason, seatId, items, dirx, diry);
            }
            if (Game.fishManager==null)
            {
                return;
            }
            Game.fishManager.DeleteByFishId(fishId);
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

        // 获取屏幕上(ptView处)按层次优先级排列的第一个鱼的id，如果不存在则返回0
        public int GetFishAtPosition(Vector2 ptView)
        {
            // fishSorted iterates from highest priority down (see SortedDictionaryComparer), so
            // the highest-priority fish under the point wins; order within one priority follows
            // the HashSet.
            foreach (HashSet<FishNode> fishNodes in fishSorted.Values)
            {
                foreach (var fishNode in fishNodes)
                {
                    if (fishNode.CheckCollision(ptView))
                    {
                        return fishNode.fishId;
                    }
                }
            }
            // 0 is the no-fish result.
            return 0;
        }

        public List<int> GetFishAtLine(Vector2 ptA, Vector2 ptB, float width)
        {
            List<int> fishIds = new List<int>();
            // Collects every hit, in priority order, rather than stopping at the first.
            foreach (HashSet<FishNode> fishNodes in fishSorted.Values)
            {
                foreach (var fishNode in fishNodes)
                {
                    if (fishNode.CheckCollision(ptA, ptB, width))
                    {
                        fishIds.Add(fishNode.fishId);
                    }
                }
            }
            return fishIds;
        }

        public List<FishNode> GetFishesInScreen()
        {
            List<FishNode> result = new List<FishNode>();
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                FishNode curFishNode = fishList[i];
                if (curFishNode.controller.isInScreen)
                {
                    result.Add(fishList[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取范围内按均匀（队形）分布的鱼
        /// </summary>
        /// <param name="ptWorld">指定位置的世界坐标</param>
        /// <param name="radius">范围</param>
        /// <param name="interval">间距</param>
        public List<int> GetFishesInRangeEvenly(Vector2 ptWorld, float radius, float interval)
        {
            List<Vector2> ptWorlds = new List<Vector2>(); // 生成虚拟点
            float posX = ptWorld.x;
            float posY = ptWorld.y;
            // Builds an n by n grid centred on ptWorld with n = (int)(radius * 2 / interval); e.g.
            // radius 3 and interval 2 give n = 3 with offsets -1, 0, 1 times interval. An even n
            // such as 4 gives offsets -2 to 1.
            int rowSize = (int)(radius * 2 / interval);
            int columnSize = rowSize;
            for (int i = 0; i < rowSize; i++)
            {
                int x0 = i - rowSize / 2;
                for (int j = 0; j < columnSize; j++)
                {
                    int y0 = j - columnSize / 2;
                    Vector2 point = new Vector2(posX + x0 * interval, posY + y0 * interval);
                    ptWorlds.Add(point);
                }
            }
            List<int> fishIds = new List<int>();
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                FishNode curFishNode = fishList[i];
                // Skips ids already taken and fish whose fishType is above 2.
                if(fishIds.Contains(curFishNode.fishId)) continue;
                if(Config.GetFish(curFishNode.fishResId).fishType > 2) continue;
                for (int j = 0; j < ptWorlds.Count; j++)
                {
                    // CheckInRange compares against a squared radius, so interval / 2 acts as
                    // radius squared: e.g. interval 8 gives an actual radius of 2.
                    if (curFishNode.CheckInRange(ptWorlds[j], interval / 2))
                    {
                        fishIds.Add(curFishNode.fishId);
                        // Each grid point is consumed by at most one fish; removing it then
                        // breaking keeps the index valid.
                        ptWorlds.RemoveAt(j);
                        break;
                    }
                }
            }
            return fishIds;
        }

        public Vector2 GetFishPosUI(int fishId)
        {
            // Returns (0,0) for an unknown id; GenBullet treats a (0,0) result as a lost target.
            if (fishes.ContainsKey(fishId))
            {
                Vector2 ptView = Position.ConvertPtView(fishes[fishId].GetAnchor());
                return Position.View2UI(ptView);
            }
            return Vector2.zero;
        }

        // 设置屏幕内鱼指示标志(fishId==0表示对所有鱼都进行展示)
        public void SetFishLockMark(int fishId, bool isAnim, int excludeFishId = 0)
        {
            EventCenter.Trigger("set_lock_mark", fishId);
            // Stays set only for the fish-0, non-animated case, so GenFish also marks
            // later-spawned fish with res id above 1200.
            this.showLockMark = (fishId == 0 && !isAnim);
            if (fishId == 0)
            {
                //  锁定boss类型的鱼
                for (int i = 0, size = fishList.Count; i < size; i++)
                {
                    FishNode fishNode = fishList[i];
                    // With fishId 0, every fish with res id above 1200 except excludeFishId gets a
                    // non-animated mark.
                    if (fishNode.fishId != excludeFishId && fishNode.fishResId > 1200)
                    {
                        fishNode.SetLockMark(false);
                    }
                }
            }
            else
            {
                if (fishes.ContainsKey(fishId))
                {
                    fishes[fishId].SetLockMark(isAnim);
                }
            }
        }

        public void ClearFishLockMark()
        {
            this.showLockMark = false;
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                fishList[i].ClearLockMark();
            }
        }

        public void SetMatchMark(List<int> fishResIds)
        {
            // Stored so GenFish can mark matching fish that spawn later; ClearMatchMark empties
            // it.
            showMatchMark.Clear();
            showMatchMark.AddRange(fishResIds);
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                FishNode fishNode = fishList[i];
                if (fishResIds.Contains(fishNode.fishResId))
                {
                    fishNode.SetMatchMark();
                }
            }
        }

        public void ClearMatchMark()
        {
            showMatchMark.Clear();
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                fishList[i].ClearMatchMark();
            }
        }

        public void SetTargetMark(List<int> fishResIds)
        {
            // Same storing scheme as SetMatchMark, for target marks.
            this.showTargetMark.Clear();
            this.showTargetMark.AddRange(fishResIds);
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                FishNode fishNode = fishList[i];
                if (fishResIds.Contains(fishNode.fishResId))
                {
                    fishNode.SetTargetMark();
                }
            }
        }

        public void ClearTargetMark()
        {
            showTargetMark.Clear();
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                fishList[i].ClearTargetMark();
            }
        }


        public void Freeze()
        {
            // Freezes only the fish present now; GenFish separately stops spawning while
            // Game.play.isSkillFrozen is set.
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                fishList[i].Freeze();
            }
        }

        public void Unfreeze(double frozenBgnTime, double frozenEndTime)
        {
            for (int i = 0, size = fishList.Count; i < size; i++)
            {
                fishList[i].Unfreeze(frozenBgnTime, frozenEndTime);
            }
        }

        // 检查是否有鱼与子弹相碰
        private void CheckCollision()
        {
            // Each bullet with collision enabled is matched to the first colliding fish in
            // fishList order, not priority order, and to at most one fish.
            for (int i = 0, size = bulletList.Count; i < size; i++)
            {
                BulletNode bulletNode = bulletList[i];
                if (bulletNode.enableCollide)
                {
                    for (int j = 0, size2 = fishList.Count; j < size2; j++)
                    {
                        FishNode fish = fishList[j];
                        if (fish.CheckCollision(bulletNode.cachedTrans.position))
                        {
                            list.Add(new CollisionInfo(bulletNode.seatId, bulletNode.bulletId, fish.fishId, bulletNode.dir));
                            break;
                        }
                    }
                }
            }

            // Hits are replayed after the scan because BulletHit removes bullets from bulletList.
            if (list.Count > 0)
            {
                for (int i = 0, size = list.Count; i < size; i++)
                {
                    CollisionInfo item = list[i];
                    BulletHit(item.seatId, item.bulletId, item.fishId, item.bulletDir);
                }
                list.Clear();
            }
        }

        private void GenFish()
        {
            if (Game.play.isSkillFrozen)
            {
                // 技能冻结不再产生新鱼，客户端的冻结包括了补偿的两端冻结时间，容易计算出错
                return;
            }

            // At most 20 waves are fetched per frame; further due waves wait for later frames.
            int MAXGEN = 20;
            // One time value is used for every fetch in this frame.
            double gameTime = Utils.GetServerTimeElapse(0);
            while (MAXGEN-- > 0)
            {
                FishWave wave = Game.fishManager.Fetch(gameTime);
                // A null wave or an id already on the field ends this frame's spawning; it does
                // not skip to the next wave.
                if (wave == null || this.fishes.ContainsKey(wave.fishId))
                {
                    // 没有要游入的鱼组或鱼组已游入则跳过
                    break;
                }
                // Waves failing Path.CheckTime are skipped and the loop fetches the next one.
                if (!Path.CheckTime(wave.pathId, wave.enterTime, wave.frozenTime))
                {
                    continue;
                }
                FishNode fish = Asset.LoadPrefab<FishNode>(this.fishRoot, "fish", Utils.GetFishResId(wave.fishResId).ToString()); // 产生鱼

                // fish==null的时候，说明没有对应的鱼素材预制体，则使用默认的鱼,防止报错
                if (fish == null)
                {
                    fish = Asset.LoadPrefab<FishNode>(this.fishRoot, "fish", "1101");
                }

                // Init receives the res id mapped by Utils.GetFishResId, while the mark checks
                // below test the raw wave.fishResId.
                fish.Init(Utils.GetFishResId(wave.fishResId), wave.fishId, wave.pathId, wave.enterTime, wave.frozenTime); // 创建鱼

                if (this.showLockMark && wave.fishResId > 1200)
                {
                    fish.SetLockMark(false);
                }
                if (this.showMatchMark.Contains(wave.fishResId))
                {//如果存在匹配可能就显示
                    fish.SetMatchMark();
                }
                if (this.showTargetMark.Contains(wave.fishResId))
                {
                    fish.SetTargetMark();
                }

                fishes[fish.fishId] = fish; // 记录产生的鱼实例
                fishList.Add(fish);
                // The node goes into all three collections; DelFish must remove it using the same
                // priority key.
                float fishPriority = Config.GetFishPriority(fish.fishResId); // 鱼的层次优先级
                if (!fishSorted.ContainsKey(fishPriority))
                {
                    fishSorted[fishPriority] = new HashSet<FishNode>();
                }
                fishSorted[fishPriority].Add(fish);
                // Restacks every fish after each spawn: each node gets the running sum plus its
                // own zDepth, then adds zDepth again; e.g. depths 1 and 2 give z 1 and 4.
                float order = 0;
                foreach (var fishNodes in fishSorted.Values)
                {
                    foreach (var item in fishNodes)
                    {
                        order += item.zDepth; // 根据前一条鱼的层次深度排序
                        item.SetZ(order); // 排序的最终结果(order)传递给鱼实例
                        order += item.zDepth;
                    }
                }
                EventCenter.Trigger("fish_new", wave.fishId, wave.fishResId, wave.isLastWave, wave); // 触发新鱼游入事件
            }
        }

        private void GenBullet()
        {
            // Seats 1 to 4 are polled, at most one bullet per seat per frame; empty seats and
            // seats with nothing queued are skipped.
            for (int seatId = 1; seatId <= 4; ++seatId) // 根据座位号创建子弹
            {
                PlayerInfo player = Game.players.Get(seatId);
                if (player == null)
                {
                    continue;
                }
                BulletInfo bullet = Game.bulletManager.Fetch(seatId);
                if (bullet == null)
                {
                    continue;
                }

                // Only the local player's bullets with no UI target point are auto-fire; they are
                // given a target here and reported with FireVerify.
                if (seatId == Game.seatId && bullet.ptUI.x == 0 && bullet.ptUI.y == 0)
                {
                    // 没有点位目标的子弹是自动射击
                    if (bullet.fishId > 0)
                    {
                        // 这些子弹改为锁定当前玩家锁定的鱼
                        bullet.fishId = Game.players.me.lockFishId;
                        // Auto-locked bullets take the player's current lock; if that fish has no
                        // position the bullet is dropped.
                        bullet.ptUI = GetFishPosUI(bullet.fishId);
                        if (bullet.ptUI.x == 0 && bullet.ptUI.y == 0)
                        {
                            Game.bulletManager.RemoveFired(seatId, bullet.bulletId);
                            continue;
                        }
                        Game.play.lastFirePtUI = bullet.ptUI;
                    }
                    else
                    {
                        // 这部分子弹按上次射击记录直行。如果是首颗自动射击子弹，使用炮台的默认位置
                        if (Game.play.lastFirePtUI.x == 0 && Game.play.lastFirePtUI.y == 0)
                        {
                            int relativeSeatId = Position.GetRelativeSeat(Game.seatId);
                            Game.play.lastFirePtUI = Position.GetCannonPositionUI(relativeSeatId);
                        }
                        bullet.ptUI = Game.play.lastFirePtUI;
                    }
                    Vector2 barrelPosUI = Position.Value2PercentUI(bullet.ptUI);
                    NetSender.FireVerify(bullet.weaponId, barrelPosUI.x, barrelPosUI.y, bullet.bulletId);
                }

                FishNode fishNode = null;
                // Locked bullets from any seat are dropped if the fish is gone or its UI position
                // is (0,0).
                if (bullet.fishId > 0)
                {
                    // 如果是定点子弹，重新查找目标点位值（屏幕坐标值发生变化，子弹需要更新）
                    fishes.TryGetValue(bullet.fishId, out fishNode);//获取鱼节点
                    // 1 锁定鱼不存在..需要销毁
                    if (fishNode == null)
                    {
                        Game.bulletManager.RemoveFired(seatId, bullet.bulletId);
                        continue;
                    }
                    // 2 鱼的屏幕坐标值可能已经发生变化(游出屏幕)
                    bullet.ptUI = GetFishPosUI(bullet.fishId);
                    if (bullet.ptUI.x == 0 && bullet.ptUI.y == 0)
                    {
                        Game.bulletManager.RemoveFired(seatId, bullet.bulletId);
                        continue;
                    }
                }

                // 炮筒转向
                EventCenter.Trigger("rotate_battery", player.userId, bullet.ptUI);
                // 炮筒开始动
                EventCenter.Trigger("fire_battery", player.userId);
                EventCenter.Trigger("player_fire", player.userId);

                // A live bullet with the same key is removed and killed before the new one
                // replaces it.
                int key = bullet.seatId * 100 + bullet.bulletId;
                if (bullets.ContainsKey(key))
                {
                    BulletNode bulletNode = bullets[key];
                    DelBullet(bulletNode);
                    bulletNode.Die(false);
                }

                Vector2 ptView = Position.UI2View(Position.ConvertPtUI(bullet.ptUI));
                Config.Cannon cannon = Config.GetCannon(player.cannonId);
                string skinName = bullet.isFury ? cannon.fury_bullet : cannon.fire_bullet;
                // For cannon 109 in fury mode with a positive rareGunDict entry, the default skin
                // is used; the indexer requires the "109" entry to exist.
                if (bullet.isFury && player.cannonId == 109 && player.rareGunDict["109"] > 0)
                {
                    skinName = "bullet_default";
                }
                BulletNode bulletNo = Asset.LoadPrefab<BulletNode>(bulletRoot, "ui_fire", skinName);
                bulletNo.Init(bullet.seatId, bullet.bulletId, bullet.weaponId, ptView, fishNode); // 初始化子弹所指向的鱼
                bullets[key] = bulletNo;
                bulletList.Add(bulletNo);
                // On the local player's first bullet the flag is cleared and, if Wing speed-up is
                // on, its tip is shown once.
                if (player.seatId == Game.seatId && Game.isFirstBullet)
                {
                    Game.isFirstBullet = false;
                    if (Wing.inst.speedUp)
                    {
                        WingTip.Inst.Show(WingTip.Types.speedUp);
                    }
                }
            }
        }

        void Awake()
        {
            RobotModel.Inst.Init();
            // FishController and others reach this view through inst; OnDestroy clears it.
            inst = this; // 将GameView赋值给一个静态变量
            var deviceModel = SystemInfo.deviceModel;
            // The listed device models run collision checks only every other frame in Update.
            this.notiPhone6 = !deviceModel.Equals("iPhone7,2") && !deviceModel.Equals("iPhone7,1");
        }

        void OnDestroy()
        {
            RobotModel.Inst.Release();
            GameView.inst = null;
            // Pairs with the Listen call in Start.
            NetCenter.Ignore("catch_failed", this.OnMsgCatchFailed);
        }

        void Start()
        {
            NetCenter.Listen("catch_failed", this.OnMsgCatchFailed);
        }

        private void OnMsgCatchFailed(object obj)
        {
        }

        void Update()
        {
            if (!Game.playing)
            {
                return;
            }
            // Other devices check collisions every frame.
            if (this.notiPhone6 || Time.frameCount % 2 == 0)
            {
                CheckCollision(); // 碰撞检测
            }
            // Spawning runs after collision, so new fish and bullets are first tested on the next
            // frame.
            GenFish(); // 鱼
            GenBullet(); // 子弹
        }

        /// <summary>
        /// Walks bullets in reverse; every bullet aimed at fishNode is switched to free movement
        /// and none are removed.
        /// </summary>
        private void ReleasLock(FishNode fishNode)
        {
            // 遍历检查一次锁定这个鱼节点的子弹，将其解锁
            for (int i = bulletList.Count - 1; i >= 0; i--)
            {
                BulletNode bulletNode = bulletList[i];
                if (bulletNode.fishNode == fishNode)
                {
                    // 目标鱼消失后，子弹自由移动
                    bulletNode.MoveFreely();
                }
            }
        }

        private void DelBullet(BulletNode bulletNode)
        {
            // Removes from both collections only when the key is present, keeping bullets and
            // bulletList in step.
            int key = bulletNode.seatId * 100 + bulletNode.bulletId;
            if (bullets.ContainsKey(key))
            {
                this.bullets.Remove(key);
                this.bulletList.Remove(bulletNode);
            }
        }

        private void DelFish(FishNode fishNode)
        {
            // Releases locked bullets, then removes from all three collections; the priority is
            // recomputed from the res id, so it must equal what GenFish used.
            ReleasLock(fishNode);
            this.fishes.Remove(fishNode.fishId);
            this.fishList.Remove(fishNode);
            float fishPriority = Config.GetFishPriority(fishNode.fishResId);
            if (fishSorted.ContainsKey(fishPriority))
            {
                // Emptied priority sets stay in fishSorted.
                fishSorted[fishPriority].Remove(fishNode);
            }
        }

        /// <summary>
        /// One queued hit, recorded by CheckCollision and replayed through BulletHit after the
        /// scan.
        /// </summary>
        struct CollisionInfo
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
        /// Reverses float order so fishSorted iterates from the largest priority to the smallest;
        /// equal keys compare as 0 and share one set.
        /// </summary>
        private class SortedDictionaryComparer : System.Collections.Generic.IComparer<float>
        {
            public int Compare(float x, float y)
            {
                if (x > y)
                {
                    return -1;
                } else if (x < y)
                {
                    return 1;
                }
                return 0;
            }
        }
    }
}
