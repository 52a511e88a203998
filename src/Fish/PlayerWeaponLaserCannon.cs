/*
 * Laser fury cannon. Events keep lockedFishId and canFire current. Each frame, Update turns
 * bulletFuryEffect, cannonFuryEffect and batteryEff on or off together and stretches the bullet
 * effect to the locked fish. Outside fury, Fire restarts the Animator's "fire" state with a random
 * fire sound; in fury it plays only the laser sound while a fish is locked.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 激光暴怒炮
    /// </summary>
    public class PlayerWeaponLaserCannon : PlayerWeapon
    {
        public Animator animator;
        public GameObject cannonFuryEffect;
        public GameObject bulletFuryEffect;
        public int cannonId;

        /// <summary>
        /// Shown and hidden together with the two fury effects.
        /// </summary>
        public GameObject batteryEff;
        bool canFire = true;
        int lockedFishId;

        void Start()
        {
            // Replaces any Inspector-assigned animator with the first Animator found among the
            // children.
            animator = GetComponentInChildren<Animator>();
            lockedFishId = playerInfo.lockFishId;

            // The bullet and battery effects start hidden; cannonFuryEffect stays as in the prefab
            // until the first Update.
            bulletFuryEffect.SetActive(false);
            batteryEff.SetActive(false);

            if (playerInfo != null && playerInfo.isFury)
            {
                // PlayRareGunEffect is not overridden here, so the empty base version runs.
                PlayRareGunEffect();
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

        void OnEnable()
        {
            EventCenter.Listen("fire_allow", OnEventAllowFire);
            EventCenter.Listen("battery_lock_fish", OnEventLockFish);
            EventCenter.Listen("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);
        }

        void OnDisable()
        {
            EventCenter.Ignore("fire_allow", OnEventAllowFire);
            EventCenter.Ignore("battery_lock_fish", OnEventLockFish);
            EventCenter.Ignore("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        void OnEventAllowFire(object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId == Game.seatId)
            {
                canFire = (bool)arr[1];
            }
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

        void Update()
        {
            if (Game.players == null)
            {
                return;
            }

            if (lockedFishId == 0 || canFire == false)
            {
                bulletFuryEffect.SetActive(false);
                cannonFuryEffect.SetActive(false);
                batteryEff.SetActive(false);
                return;
            }

            if (Game.players.me.curWeapon.weaponId > Game.players.me.maxWeapon.weaponId)
            {
                bulletFuryEffect.SetActive(false);
                cannonFuryEffect.SetActive(false);
                batteryEff.SetActive(false);
                return;
            }

            // For example, costGold 20 and furyLevel 4 need 100 gold.
            if (playerInfo.isFury &&
                playerInfo.gold < playerInfo.curWeapon.costGold * (Me.furyLevel + 1))
            {
                bulletFuryEffect.SetActive(false);
                batteryEff.SetActive(false);

                if (cannonFuryEffect != null)
                {
                    cannonFuryEffect.SetActive(false);
                }
                
                return;
            }

            if (playerInfo.isFury)
            {
                bulletFuryEffect.SetActive(true);
                cannonFuryEffect.SetActive(true);
                batteryEff.SetActive(true);
                Vector2 fishPos = GameView.inst.GetFishPosUI(lockedFishId);
                float length = Vector2.Distance(Position.GetFirePositionUI(Position.GetRelativeSeat(playerInfo.seatId)), fishPos) / 640f;
                // The length is distance / 640, so 640 UI units gives a scale of 1.
                bulletFuryEffect.transform.localScale = new Vector3(1f, length, 1f);
            }
            else
            {
                bulletFuryEffect.SetActive(false);
                cannonFuryEffect.SetActive(false);
                batteryEff.SetActive(false);
            }
        }
    }
}
