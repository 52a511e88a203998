/*
 * Shows a hint banner that slides in beside the local player's seat. Start reads the bag once to
 * decide which one-time hints are due. Event handlers then choose a hint sprite or a reward text,
 * and ShowTips or the upgrade handler calls Play, which animates the shared bg banner in and out.
 * Each of willTipsFire, willTipsLock and willTipsSuperWeapon is cleared once its hint shows, so
 * each of those hints appears at most once per component. fireCount is shared by the lock and
 * super weapon hints.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 射击时提示
    /// </summary>
    public class PlayerTips : MonoBehaviour
    {
        public UnityEngine.GameObject bg;
        public Image tips;
        public UnityEngine.GameObject unlock;
        public Text reward;
        /// <summary>
        /// Counts the local player's shots toward the 70-shot threshold, and is reset each time a
        /// lock or super weapon hint shows.
        /// </summary>
        int fireCount = 0;
        bool willTipsFire = true;
        bool willTipsLock = false;
        bool willTipsSuperWeapon = false;

        void Start()
        {
            // The bag is read only here, so items gained later do not turn these hints back on.
            CheckBaggageItems();
            // The absolute seat is converted to a relative one before the UI position is looked
            // up.
            int ss = Position.GetRelativeSeat(Game.seatId);
            gameObject.transform.localPosition = Position.GetSeatPositionUI(ss);
        }

        void OnEnable()
        {
            EventCenter.Listen("player_fire", OnEventPlayerFire);
            EventCenter.Listen("weapon_upgrade", OnEventWeaponUpgrade);
            EventCenter.Listen("set_lock_mark", OnEventSetMark);
            EventCenter.Listen("laser_begin", OnEventSuperWeapon);
            EventCenter.Listen("nbomb_begin", OnEventSuperWeapon);
        }

        void OnDisable()
        {
            EventCenter.Ignore("player_fire", OnEventPlayerFire);
            EventCenter.Ignore("weapon_upgrade", OnEventWeaponUpgrade);
            EventCenter.Ignore("set_lock_mark", OnEventSetMark);
            EventCenter.Ignore("laser_begin", OnEventSuperWeapon);
            EventCenter.Ignore("nbomb_begin", OnEventSuperWeapon);
        }

        void OnEventPlayerFire(params object[] arr)
        {
            // Only the local user's shots count. arr[0] must be a boxed long, because unboxing any
            // other numeric type throws.
            if ((long)arr[0] != Me.userId)
            {
                return;
            }

            if (willTipsLock || willTipsSuperWeapon)
            {
                fireCount++;
                // The lock hint wins when both hints are pending. Because fireCount resets, the
                // super weapon hint then needs another 70 shots, so it shows on shot 140.
                if (fireCount >= 70)
                {
                    if (willTipsLock)
                    {
                        willTipsLock = false;
                        fireCount = 0;
                        ShowTips("tips_lock", 5.0f);
                    }
                    else
                    {
                        ShowTips("tips_super", 3.0f);
                        willTipsSuperWeapon = false;
                        fireCount = 0;
                    }
                }
            }
        }

        void OnEventWeaponUpgrade(params object[] arr)
        {
            // arr[0] is the seat and arr[2] is the reward text; arr[1] is not read here.
            int seatId = (int)arr[0];
            if (seatId == Game.seatId)
            {
                bg.SetActive(true);
                // Reuses the same bg banner but shows the unlock panel in place of the sprite
                // hint.
                tips.gameObject.SetActive(false);
                unlock.SetActive(true);
                reward.text = arr[2].ToString();
                Play(2f);
            }
        }

        private void OnEventSetMark(params object[] arr)
        {
            // The fire hint is skipped while auto lock is on.
            if (Wing.inst.autoLock == true)
            {
                return;
            }

            if (willTipsFire)
            {
                int seatId = (int)arr[0];
                // Only events whose arr[0] is 0 trigger it, and clearing willTipsFire makes it
                // show only once.
                if (seatId == 0)
                {
                    willTipsFire = false;
                    ShowTips("tips_fire", 3.0f);
                }
            }
        }

        void OnEventSuperWeapon(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId == Game.seatId)
            {
                ShowTips("tips_bomb", 2f);
            }
        }

        void CheckBaggageItems()
        {
            var itemInfo = Bag.inst.GetItemInfoById(3101); //锁定特效
            willTipsLock = (itemInfo != null && itemInfo.count > 0);

            // Super weapon items are checked only for rooms whose id is below 280100000; in other
            // rooms willTipsSuperWeapon stays false.
            if (Game.roomId < 280100000)
            {
                BagItemInfo item1 = Bag.inst.GetItemInfoById(3106);
                BagItemInfo item2 = Bag.inst.GetItemInfoById(3107);
                BagItemInfo item3 = Bag.inst.GetItemInfoById(3108);
                BagItemInfo item4 = Bag.inst.GetItemInfoById(3109);
                BagItemInfo item5 = Bag.inst.GetItemInfoById(3553);
                BagItemInfo item6 = Bag.inst.GetItemInfoById(3110);
                BagItemInfo item7 = Bag.inst.GetItemInfoById(3126);
                // Any one of the seven items with a positive count is enough.
                if ((item1 != null && item1.count > 0) ||
                    (item2 != null && item2.count > 0) ||
                    (item3 != null && item3.count > 0) ||
                    (item4 != null && item4.count > 0) ||
                    (item5 != null && item5.count > 0) ||
                    (item6 != null && item6.count > 0) ||
                    (item7 != null && item7.count > 0))
                {
                    willTipsSuperWeapon = true;
                }
            }
        }

        void ShowTips(string spriteName, float delay)
        {
            bg.SetActive(true);
            unlock.SetActive(false);
            tips.gameObject.SetActive(true);
            tips.sprite = Asset.LoadSprite("atlas_game", spriteName);
            // SetNativeSize resizes the image to each hint sprite's own size.
            tips.SetNativeSize();
            Play(delay);
        }

        void Play(float delay)
        {
            Transform t = bg.transform;
            t.DOKill();
            // The sequence jumps to x = -200, slides to 0 in 0.3 s, holds for delay, slides to 200
            // in 0.3 s, then hides bg, so ShowTips("tips_lock", 5.0f) is visible for 5.6 s in all.
            var seq = DOTween.Sequence();
            seq.Append(t.DOLocalMoveX(-200f, 0));
            seq.Append(t.DOLocalMoveX(0f, 0.3f));
            seq.AppendInterval(delay);
            seq.Append(t.DOLocalMoveX(200f, 0.3f));
            seq.AppendCallback(() => { bg.SetActive(false); });
        }
    }
}
