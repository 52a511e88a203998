/*
 * Fury cannon that works like weapon 108 but finds its Animator itself and loads a net_113_fury
 * prefab at the beam's end. Lock, unlock, fish death and fire permission events update
 * lockedFishId and canFire. Update reads them every frame to show, hide and stretch bulletFury and
 * aniObj. Fire animates and plays sound only outside fury; in fury it plays only the laser sound
 * while a fish is locked.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 塞壬暴怒炮台
    /// </summary>
    public class PlayerWeaponCannon113 : PlayerWeapon
    {
        Animator animator;
        public GameObject aniObj;
        public GameObject bulletFury;
        public int cannonId;
        Transform net = null;
        bool canFire = true;
        int lockedFishId;

        private void OnEnable()
        {
            EventCenter.Listen("fire_allow", OnEventAllowFire);
            EventCenter.Listen("battery_lock_fish", OnEventLockFish);
            EventCenter.Listen("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("fire_allow", OnEventAllowFire);
            EventCenter.Ignore("battery_lock_fish", OnEventLockFish);
            EventCenter.Ignore("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        void Start()
        {
            lockedFishId = playerInfo.lockFishId;

            // The animator is found among the children, not set in the Inspector, so Fire does
            // nothing until Start has run.
            animator = GetComponentInChildren<Animator>();
            // Parented under bulletFury at y 640, the net follows the beam's end as Update scales
            // it.
            net = Asset.LoadPrefab<Transform>(bulletFury.transform, "ui_fire", "net_113_fury");
            net.transform.localPosition = new Vector3(0, 640, 0);
            net.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);

            // PlayRareGunEffect is not overridden here, so the empty base version runs.
            if (playerInfo != null && playerInfo.isFury)
            {
                PlayRareGunEffect();
            }
            else
            {
                aniObj.SetActive(false);
            }
        }

        public override float Fire()
        {

            if (animator == null)
            {
                return 0f;
            }

            if (playerInfo.isFury)
            {
                if (playerInfo.userId == Me.userId && lockedFishId != 0)
                {
                    Audio.PlayEffect("fury_laser");
                }
            }
            else
            {
                animator.Play("fire", -1, 0f);
                if (playerInfo.userId == Me.userId)
                {
                    int i = Random.Range(1, 7);
                    Audio.PlayEffect("fire" + i);
                }
            }

            return 0f;
        }

        void OnEventLockFish(object[] arr)
        {
            int seatId = (int)arr[0];
            int fishId = (int)arr[1];

            if (seatId == playerInfo.seatId)
            {
                lockedFishId = fishId;
            }
        }

        void OnEventUnlockFish(object[] arr)
        {
            int seatId = (int)arr[0];

            // During fury an unlock keeps the target.
            if (seatId == playerInfo.seatId && !playerInfo.isFury)
            {
                lockedFishId = 0;
            }
        }

        void OnEventFishDie(object[] arr)
        {
            int fishId = (int)arr[0];
            if (fishId == lockedFishId)
            {
                lockedFishId = 0;
            }
        }

        void OnEventAllowFire(object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId == Game.seatId)
            {
                canFire = (bool)arr[1];
            }
        }

        void Update()
        {
            if (Game.players == null)
            {
                return;
            }

            // Effects hide with no target, or when the local seat may not fire.
            if (lockedFishId == 0 || canFire == false)
            {
                bulletFury.SetActive(false);
                aniObj.SetActive(false);
                return;
            }

            if (Game.players.me.curWeapon.weaponId > Game.players.me.maxWeapon.weaponId)
            {
                bulletFury.SetActive(false);
                if (aniObj != null)
                {
                    aniObj.SetActive(false);
                }
                return;
            }

            // For example, costGold 100 and furyLevel 1 need at least 200 gold to keep the beam.
            if (playerInfo.isFury &&
                playerInfo.gold < playerInfo.curWeapon.costGold * (Me.furyLevel + 1))
            {
                bulletFury.SetActive(false);
                if (aniObj != null)
                {
                    aniObj.SetActive(false);
                }
                return;
            }

            if (playerInfo.isFury)
            {
                bulletFury.SetActive(true);
                aniObj.SetActive(true);

                Vector2 fishPos = GameView.inst.GetFishPosUI(lockedFishId);
                float length = Vector2.Distance(Position.GetFirePositionUI(Position.GetRelativeSeat(playerInfo.seatId)), fishPos) / 640f;
                // A fish 1280 units away gives a y scale of 2, which moves the net from 640 to
                // 1280 units out.
                bulletFury.transform.localScale = new Vector3(1f, length, 1f);
            }
            else
            {
                bulletFury.SetActive(false);
                if (aniObj != null)
                {
                    aniObj.SetActive(false);
                }
            }
        }
    }
}
