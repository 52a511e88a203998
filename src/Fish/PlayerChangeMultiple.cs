/*
 * Runs the local player's bet-multiple buttons, placed at the player's own seat. The minus and
 * plus buttons appear once battery_move_end fires. Each press steps through weapon ids with
 * wrap-around, updates the weapon locally and sends the choice to the server. A step past the
 * highest unlocked weapon raises multiple_changed with the lock flag instead, so the turret shows
 * the locked multiple. When the current weapon costs more gold than the player holds, the weapon
 * is stepped down and a tip shows for 2 seconds.
 */
using UnityEngine;

namespace Fish
{
    public class PlayerChangeMultiple : MonoBehaviour
    {
        public GameObject tips;
        public GameObject subBtn;
        public GameObject addBtn;

        void Start()
        {
            OnScreenSizeChanged();
        }

        void OnEnable()
        {
            EventCenter.Listen("battery_move_end", OnEventBatteryMoveEnd);
            EventCenter.Listen("multiple_changed", OnEventMultipleChanged);
            EventCenter.Listen("screen_size_changed", OnScreenSizeChanged);
        }

        void OnDisable()
        {
            EventCenter.Ignore("battery_move_end", OnEventBatteryMoveEnd);
            EventCenter.Ignore("multiple_changed", OnEventMultipleChanged);
            EventCenter.Ignore("screen_size_changed", OnScreenSizeChanged);

        }

        private void OnScreenSizeChanged(params object[] args)
        {
            int relativeSeat = Position.GetRelativeSeat(Game.seatId);
            // Always follows the local player's seat, recalculated on each screen size change.
            this.transform.localPosition = Position.GetSeatPositionUI(relativeSeat);
        }

        public void OnBtnSubMultiple()
        {
            //子弹钻头中不应该改变子弹
            if (Game.play.isSkillDrill)
            {
                return;
            }
            NetSender.ChangeMultiple(_PrevWeapon());
            Audio.PlayEffect("multiple_change");
        }

        public void OnBtnAddMultiple()
        {
            //子弹钻头中不应该改变子弹
            if (Game.play.isSkillDrill)
            {
                return;
            }
            Audio.PlayEffect("multiple_change");
            // _NextWeapon can return one weapon beyond the highest unlocked one; that case is
            // shown as locked rather than sent.
            var weaponId = _NextWeapon();
            if (weaponId > Game.players.me.maxWeapon.weaponId)
            {
                var weapon = Config.GetWeapon(weaponId);
                // Event layout [seatId, multiple, isLock] matches what
                // PlayerBattery.OnEventSetMultiple reads.
                EventCenter.Trigger("multiple_changed", Game.seatId, weapon.multiple, true);
            }
            else
            {
                NetSender.ChangeMultiple(weaponId);
            }
        }

        void OnEventBatteryMoveEnd(params object[] arr)
        {
            subBtn.SetActive(true);
            addBtn.SetActive(true);
        }

        void OnEventGoldChanged(params object[] arr)
        {
            // Does nothing while gold is zero or the player list is missing.
            if (HandlerPlayerProperty.inst.gold == 0 || Game.players == null)
            {
                return;
            }
            if (HandlerPlayerProperty.inst.gold < Game.players.me.curWeapon.costGold)
            {
                _StartTick();
            }
            else if (Game.players.me.curWeapon.weaponId < Game.table.minMultiple)
            {
                if (HandlerPlayerProperty.inst.gold >= Game.table.minCostGold)
                {
                    NetSender.ChangeMultiple(Game.table.minMultiple);
                }
            }
        }

        void OnEventMultipleChanged(params object[] arr)
        {
            if ((int)arr[0] != Game.seatId)
            {
                return;
            }
            // Zero or negative gold skips the downgrade.
            if (HandlerPlayerProperty.inst.gold <= 0)
            {
                return;
            }
            if (HandlerPlayerProperty.inst.gold < Game.players.me.curWeapon.costGold)
            {
                _StartTick();
            }
        }

        void _StartTick()
        {
            _ChangeMultiple();
            tips.RunAction(GAction.Sequence(GAction.Show(), GAction.DelayTime(2f), GAction.Hide()));
        }

        void _ChangeMultiple()
        {
            var player = Game.players.me;
            var weapon = player.curWeapon;
            // Steps down only when the current weapon costs more than the gold held.
            if (weapon.costGold <= HandlerPlayerProperty.inst.gold)
            {
                return;
            }
            int weaponId = weapon.weaponId;
            // The do-while takes at least one step down. It stops when a weapon's weaponCost fits
            // the gold, or when GetPrevWeaponId returns the same id, meaning no lower weapon
            // exists.
            do
            {
                int prevWeaponId = Config.GetPrevWeaponId(weaponId);
                if (weaponId == prevWeaponId)
                {
                    break;
                }
                weaponId = prevWeaponId;
            }
            while (Config.GetWeapon(weaponId).weaponCost > HandlerPlayerProperty.inst.gold);
            // A request goes to the server only when a different weapon was found.
            if (weaponId != weapon.weaponId)
            {
                NetSender.ChangeMultiple(weaponId);
            }
        }

        int _PrevWeapon()
        {
            var weapon = Game.players.me.curWeapon;
            var maxWeapon = Game.players.me.maxWeapon;
            int minWeaponId = Game.table.minMultiple;
            int maxWeaponId = maxWeapon.weaponId;
            // At or below the table minimum, minus wraps to the highest unlocked weapon.
            int weaponId = weapon.weaponId <= minWeaponId ? maxWeaponId : Config.GetPrevWeaponId(weapon.weaponId);
            weapon.Change(weaponId);
            return weaponId;
        }

        int _NextWeapon()
        {
            var weapon = Game.players.me.curWeapon;
            var maxWeapon = Game.players.me.maxWeapon;
            int minWeaponId = Game.table.minMultiple;
            // The upper bound is one step past the highest unlocked weapon, capped at the global
            // maximum. At that bound, plus wraps to the table minimum.
            int maxWeaponId = Mathf.Min(Config.GetNextWeaponId(maxWeapon.weaponId), PlayerInfo.WeaponInfo.maxWeaponId);
            int weaponId = weapon.weaponId >= maxWeaponId ? minWeaponId : Config.GetNextWeaponId(weapon.weaponId);
            weapon.Change(weaponId);
            return weaponId;
        }
    }
}
