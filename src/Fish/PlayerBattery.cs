/*
 * Drives one player's cannon turret in the fishing game UI. It places the turret at its seat,
 * swaps the weapon prefab between the normal cannon, a laser and a drill, aims the barrel and
 * wing, and shows the bet multiple. Global events carry a seat id or user id, and each handler
 * ignores events meant for other players. All aiming goes through _Rotate, which skips a point
 * equal to the cached touchPos, so handlers that load a new weapon shift or reset the point to
 * force the new prefab to turn. A locked fish id is set and cleared by events, and Update re-aims
 * at that fish every frame while firing conditions hold.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish
{
    public class PlayerBattery : MonoBehaviour
    {
        public Transform weaponRoot;
        public Transform wingRoot;
        public Text textMultiple;
        public GameObject spLock;

        /// <summary>
        /// Assigned only by Init. Start and every handler read it, so Init has to run before Start
        /// and before any event reaches this object.
        /// </summary>
        private PlayerInfo playerInfo;
        private int relativeSeat;
        private Vector2 seatPos;
        private Vector2 firePos;
        /// <summary>
        /// Last aim point in UI space; _Rotate compares against it to skip repeat rotations.
        /// </summary>
        private Vector2 touchPos;

        private PlayerWeapon weapon = null;
        private PlayerWing wing = null;
        /// <summary>
        /// Zero means no fish is locked; any other value is the id Update aims at.
        /// </summary>
        private int lockedFishId = 0;

        void Start()
        {
            // For the local player already in a room, signals at once that the turret is in place;
            // PlayerChangeMultiple waits for this event to reveal its buttons.
            if (playerInfo.seatId == Game.seatId && Game.roomId > 0)
            {
                EventCenter.Trigger("battery_move_end");
            }
        }

        void MoveToSeat()
        {
            if (playerInfo.seatId == Game.seatId)
            {
                // Local player only: waits 0.1 s, slides for 1 s to 26 units below the battery
                // position, spawns a landing effect destroyed after 2 s, then raises
                // battery_move_end 0.5 s later.
                gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(0.1f),
                    GAction.MoveTo(1, Position.GetBatteryPositionUI(Position.GetRelativeSeat(playerInfo.seatId)) - new Vector2(0, 26)),
                    GAction.CallFunc(delegate
                    {
                        GameObject obj = Asset.LoadPrefab(transform, "ui_effect", "ui_paotai_guiwei01");
                        UnityEngine.Object.Destroy(obj, 2);
                    }),
                    GAction.DelayTime(0.5f),
                    GAction.CallFunc(delegate
                    {
                        EventCenter.Trigger("battery_move_end");
                    })
                ));
            }
        }

        void OnEnable()
        {
            // Each Listen here has a matching Ignore in OnDisable, so a disabled turret receives
            // no events.
            EventCenter.Listen("rotate_battery", OnEventRotateBattery);
            EventCenter.Listen("fire_battery", OnEventFireBattery);
            EventCenter.Listen("multiple_changed", OnEventSetMultiple);
            EventCenter.Listen("weapon_changed", OnEvtWeaponChanged);

            EventCenter.Listen("laser_begin", OnEventLaserBegin);
            EventCenter.Listen("laser_fire", OnEventLaserFire);
            EventCenter.Listen("laser_end", OnEventLaserEnd);
            EventCenter.Listen("drill_set", OnEventSetDrill);
            EventCenter.Listen("drill_fire", OnEventDrillFire);
            EventCenter.Listen("set_fury_stat", OnEventSetFury);

            EventCenter.Listen("battery_lock_fish", OnEventLockFish);
            EventCenter.Listen("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);

            EventCenter.Listen("screen_size_changed", OnScreenSizeChanged);
        }

        void OnDisable()
        {
            EventCenter.Ignore("rotate_battery", OnEventRotateBattery);
            EventCenter.Ignore("fire_battery", OnEventFireBattery);
            EventCenter.Ignore("multiple_changed", OnEventSetMultiple);
            EventCenter.Ignore("weapon_changed", OnEvtWeaponChanged);

            EventCenter.Ignore("laser_begin", OnEventLaserBegin);
            EventCenter.Ignore("laser_fire", OnEventLaserFire);
            EventCenter.Ignore("laser_end", OnEventLaserEnd);
            EventCenter.Ignore("drill_set", OnEventSetDrill);
            EventCenter.Ignore("drill_fire", OnEventDrillFire);
            EventCenter.Ignore("set_fury_stat", OnEventSetFury);
            EventCenter.Ignore("battery_lock_fish", OnEventLockFish);
            EventCenter.Ignore("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);

            EventCenter.Ignore("screen_size_changed", OnScreenSizeChanged);
        }

        /// <summary>
        /// Positions the turret, shows the current multiple and loads the cannon, then initialises
        /// the wing when wingRoot carries a PlayerWing.
        /// </summary>
        public void Init(PlayerInfo _playerInfo)
        {
            playerInfo = _playerInfo;
            OnScreenSizeChanged();
            textMultiple.text = playerInfo.curWeapon.multiple.ToString();

            _RefreshCannon();
            // wing
            wing = wingRoot.GetComponent<PlayerWing>();
            if (wing != null)
            {
                wing.Init(_playerInfo);
            }
        }

        private void OnScreenSizeChanged(params object[] args)
        {
            relativeSeat = Position.GetRelativeSeat(playerInfo.seatId);
            seatPos = Position.GetSeatPositionUI(relativeSeat);
            firePos = Position.GetFirePositionUI(relativeSeat);
            transform.localPosition = seatPos;
            // Relative seats 3 and up sit on the opposite edge, so the turret is turned 180
            // degrees to face inward.
            if (3 <= relativeSeat)
            {
                this.transform.localEulerAngles = new Vector3(0, 0, 180);
            }
        }

        private void OnEventRotateBattery(params object[] arr)
        {
            // arr is [userId, aim point].
            long userId = (long)arr[0];
            if (userId == playerInfo.userId)
            {
                var pt = (Vector2)arr[1];
                _Rotate(pt);
            }
        }

        private void OnEventFireBattery(object[] arr)
        {
            long userId = (long)arr[0];
            if (userId == playerInfo.userId)
            {
                weapon.Fire();
            }
        }

        private void OnEventSetMultiple(params object[] arr)
        {
            // arr is [seatId, multiple, isLock]; isLock true shows spLock, as PlayerChangeMultiple
            // does when the player steps past their highest unlocked weapon.
            if ((int)arr[0] != playerInfo.seatId)
            {
                return;
            }

            int multiple = (int)arr[1];
            textMultiple.text = multiple.ToString();
            bool isLock = (bool)arr[2];
            spLock.SetActive(isLock);

            //根据炮倍数改变炮台动画
            _ChangeWeaponEffect();
        }

        private void OnEvtWeaponChanged(params object[] arr)
        {
            if ((int)arr[0] != playerInfo.seatId)
            {
                return;
            }
            _RefreshCannon();

            //重置炮口方向
            var vec = touchPos;
            touchPos = Vector2.zero;
            _Rotate(vec);

            //根据炮倍数改变炮台动画
            _ChangeWeaponEffect();
        }

        private void OnEventLaserBegin(params object[] arr)
        {
            if ((int)arr[0] != playerInfo.seatId)
            {
                return;
            }
            // The old weapon is destroyed at once so only one prefab sits under weaponRoot.
            if (weapon != null)
            {
                UnityEngine.GameObject.Destroy(weapon.gameObject);
                weapon = null;
            }

            int level = (int)arr[1];
            weapon = Asset.LoadPrefab<PlayerWeapon>(weaponRoot, "ui_cannon", "laser_" + level);

            // The 0.01 shift makes the point differ from touchPos, so the laser prefab is rotated
            // to the current aim even though the player has not moved.
            _Rotate(touchPos + new Vector2(0.01f, 0));
        }

        void OnEventLaserFire(params object[] arr)
        {
            // arr is [seatId, aim point]; the turret turns before the fire animation plays.
            int seatId = (int)arr[0];
            var point = (Vector2)arr[1];

            if (seatId == playerInfo.seatId)
            {
                _Rotate(point);
                //播开火动画
                this.GetComponentInChildren<UnityEngine.Animator>().Play("show");
            }
        }

        private void OnEventLaserEnd(params object[] arr)
        {
            if ((int)arr[0] != playerInfo.seatId)
            {
                return;
            }
            // Restores the normal cannon and nudges the aim by 0.001 so it takes the current
            // direction.
            _RefreshCannon();
            _Rotate(touchPos + new Vector2(0.001f, 0));

            this.GetComponentInChildren<UnityEngine.Animator>().Play("over");
        }

        private void OnEventClearWeapon(params object[] arr)
        {
            if ((int)arr[0] != playerInfo.seatId)
            {
                return;
            }
            if (weapon != null)
            {
                // Shrinks the weapon over 0.4 s and removes it; the field is cleared at once, so a
                // new weapon can be loaded while the old one is still animating.
                weapon.gameObject.RunAction(GAction.Sequence(
                    GAction.ScaleBy(0.1f, 0.9f, 0.9f),
                    GAction.ScaleBy(0.1f, 1.2f, 1.2f),
                    GAction.ScaleTo(0.2f, 0, 0),
                    GAction.RemoveSelf()
                ));
                weapon = null;
            }
        }

        private void OnEventSetDrill(params object[] arr)
        {
            if ((int)arr[0] != playerInfo.seatId)
            {
                return;
            }
            if (weapon != null)
            {
                UnityEngine.GameObject.Destroy(weapon.gameObject);
                weapon = null;
            }
            // The drill replaces whatever weapon is loaded and plays a sound that OnEventDrillFire
            // stops.
            weapon = Asset.LoadPrefab<PlayerWeapon>(weaponRoot, "ui_cannon", "cannon_drill");
            _Rotate(touchPos + new Vector2(0.01f, 0));
            Audio.PlayEffect("boss_1401_set");
        }

        private void OnEventDrillFire(params object[] arr)
        {
            int seatId = (int)arr[0];
            var point = (Vector2)arr[1];
            if (seatId == playerInfo.seatId)
            {
                // Firing the drill returns to the normal cannon, pops it and re-aims at the
                // drill's target point.
                _RefreshCannon();
                _ChangeWeaponEffect();
                _Rotate(point + new Vector2(0.01f, 0));
                Audio.StopEffect();
            }
        }

        private void _Rotate(Vector2 pt)
        {
            if (pt.x != touchPos.x || pt.y != touchPos.y)
            {
                touchPos = pt;

                // v1 runs from the muzzle to the target; v0 runs from the seat to the muzzle and
                // is the barrel's resting direction. Example: v0 = (0,1) and v1 = (1,0) give
                // SignedAngle +90, so z = -90 and the barrel turns clockwise toward the right.
                Vector2 v1 = pt - firePos;
                Vector2 v0 = firePos - seatPos;
                // 新的方向 y 和旧的方向 x 夹角
                float angle = Vector2.SignedAngle(v1, v0);
                // Limits the swing to 98 degrees either side of rest, so the barrel never points
                // back into its own edge.
                angle = Mathf.Clamp(angle, -98, 98);

                weapon.transform.localEulerAngles = new Vector3(0, 0, -angle);
                // The wing turns with the weapon so both stay aligned.
                wingRoot.transform.localEulerAngles = new Vector3(0, 0, -angle);
            }
        }
        /// <summary>
        /// Replaces the weapon with the prefab named by cannonId. If that prefab does not load, it
        /// picks a fallback, stores the fallback id on playerInfo and sends it to the server.
        /// </summary>
        private void _RefreshCannon()
        {
            if (weapon != null)
            {
                UnityEngine.GameObject.Destroy(weapon.gameObject);
                weapon = null;
            }
            weapon = Asset.LoadPrefab<PlayerWeapon>(weaponRoot, "ui_cannon", "cannon_" + playerInfo.cannonId);
            if (weapon != null)
            {
                weapon.playerInfo = playerInfo;
            }
            else
            {
                string cannonName;
                // 注: vip0 不能选择炮台，按当前武器匹配炮台1或炮台2
                if (playerInfo.vipLv == 0)
                {
                    // Weapon ids up to 2114 map to cannon 1 and larger ids to cannon 2.
                    cannonName = "cannon_" + ((playerInfo.curWeapon.weaponId <= 2114) ? 1 : 2);
                    playerInfo.cannonId = playerInfo.curWeapon.weaponId <= 2114 ? 1 : 2;
                }
                else
                {
                    // Example: vipLv 3 loads "cannon_13" and sets cannonId to 13.
                    cannonName = "cannon_1" + playerInfo.vipLv;
                    playerInfo.cannonId = 10 + playerInfo.vipLv;
                }

                weapon = Asset.LoadPrefab<PlayerWeapon>(weaponRoot, "ui_cannon", cannonName);
                weapon.playerInfo = playerInfo;

                NetSender.ChangeWeapon(playerInfo.cannonId);
            }
        }

        /// <summary>
        /// Pops the weapon from 0.6 to 0.8 to full scale in three steps of 1/30 s, about 0.1 s in
        /// all.
        /// </summary>
        private void _ChangeWeaponEffect()
        {
            weapon.gameObject.RunAction(GAction.Sequence(
                GAction.ScaleTo(1f / 30, 0.6f, 0.6f),
                GAction.ScaleTo(1f / 30, 0.8f, 0.8f),
                GAction.ScaleTo(1f / 30, 1, 1)));
        }

        private void OnEventSetFury(params object[] arr)
        {
            // arr is [seatId, isFury]; fury turns the rare-gun effect on the current weapon on or
            // off.
            var seatId = (int)arr[0];
            var isFury = (bool)arr[1];
            if (seatId == playerInfo.seatId)
            {
                if (isFury)
                {
                    weapon.PlayRareGunEffect();
                }
                else
                {
                    weapon.StopRareGunEffect();
                }
            }
        }

        /// <summary>
        /// arr is [seatId, fishId]; the lock stays until an unlock, fish_die or
        /// inner_fish_out_screen event.
        /// </summary>
        private void OnEventLockFish(object[] arr)
        {
            if (((int)arr[0]) != playerInfo.seatId)
            {
                return;
            }
            lockedFishId = (int)arr[1];
        }

        private void OnEventUnlockFish(object[] arr)
        {
            if (((int)arr[0]) != playerInfo.seatId)
            {
                return;
            }
            lockedFishId = 0;
        }

        private void OnEventFishDie(object[] arr)
        {
            // Handles both fish_die and inner_fish_out_screen. arr[0] is a fish id, and the lock
            // clears only when it matches.
            if (((int)arr[0]) != lockedFishId)
            {
                return;
            }
            lockedFishId = 0;
        }

        /// <summary>
        /// Aims at the locked fish only when the game is running, a fish is locked, no laser or
        /// drill is active, fury can be paid for, and the weapon is unlocked.
        /// </summary>
        private void Update()
        {
            if (!Game.playing)
            {
                return;
            }
            if (lockedFishId == 0)
            {
                return;
            }
            if (playerInfo.laserSkillId != 0)
            {
                return;
            }
            if (playerInfo.isDrill)
            {
                return;
            }
            // In fury each shot costs costGold times (furyLevel + 1). Example: costGold 100 and
            // furyLevel 2 need at least 300 gold.
            if (playerInfo.isFury && playerInfo.gold < playerInfo.curWeapon.costGold * (Me.furyLevel + 1))
            {
                return;
            }
            // This reads the local player's weapons, not playerInfo, for every turret.
            if (Game.players.me.curWeapon.weaponId > Game.players.me.maxWeapon.weaponId)
            {
                return;
            }
            Vector2 uiPos;
            if (!Game.isSingleMode)
            {
                // Fish positions come from whichever game view matches the current mode.
                uiPos = GameView.inst.GetFishPosUI(lockedFishId);
            }
            else
            {
                uiPos = GameViewSingleMode.inst.GetFishPosUI(lockedFishId);
            }
            _Rotate(uiPos);
        }

	}
}
