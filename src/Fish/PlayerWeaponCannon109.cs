/*
 * Fury cannon drawn with a Spine skeleton. Start loads a net prefab under bulletFury, so scaling
 * the beam carries the net to the beam's end. Events keep lockedFishId and canFire current, and
 * Update reads them each frame. The beam shows only in fury when playerInfo.rareGunDict holds
 * "109" set to 1. PlayRareGunEffect and StopRareGunEffect switch the skeleton between standby
 * poses, and ShowCannonEffect reveals aniObj after a delay.
 */
using UnityEngine;
using Newtonsoft.Json;
using Spine.Unity;

namespace Fish
{
    /// <summary>
    /// 武器109
    /// </summary>
    public class PlayerWeaponCannon109 : PlayerWeapon
    {
        public GameObject aniObj;
        public GameObject bulletFury;
        public int cannonId;
        public SkeletonGraphic skeleton;
        Transform net = null;
        bool canFire = true;
        int lockedFishId;

        void Start()
        {
            lockedFishId = playerInfo.lockFishId;

            // The net is parented to bulletFury, so it inherits the beam's scale.
            net = Asset.LoadPrefab<Transform>(bulletFury.transform, "ui_fire", "net_109_violent");
            // At local y 640, the y scale of distance / 640 set in Update puts the net at the
            // fish; for example, 1280 units gives a scale of 2 and the net lands 1280 units out.
            net.transform.localPosition = new Vector3(0, 640, 0);
            net.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);

            if (playerInfo != null && playerInfo.isFury)
            {
                PlayRareGunEffect();
            }
            else
            {
                if (aniObj != null)
                    aniObj.SetActive(false);
            }
        }

        public override float Fire()
        {
            if (playerInfo.isFury)
            {
                // The local player holding rare gun 109 hears the laser sound and gets no fire
                // animation. Every other fury shot, including other players' shots, plays "fury1"
                // to "fury6" and the fire animation.
                if (playerInfo.userId == Me.userId && playerInfo.rareGunDict.ContainsKey("109")
                    && playerInfo.rareGunDict["109"] == 1)
                {
                    Audio.PlayEffect("fury_laser");
                }
                else
                {
                    int i = Random.Range(1, 7);
                    Audio.PlayEffect("fury" + i);
                    if (skeleton != null)
                    {
                        skeleton.AnimationState.ClearTracks();
                        skeleton.AnimationState.SetAnimation(0, "fire", false);
                        // The looping standby begins 0.27 s after the fire animation starts.
                        skeleton.AnimationState.AddAnimation(0, "standby", true, 0.27f);
                    }
                }
            }
            else
            {
                // The sound plays only for the local player, but the animation plays for every
                // player.
                if (playerInfo.userId == Me.userId)
                {
                    int i = Random.Range(1, 7);
                    Audio.PlayEffect("fire" + i);
                }
                if (skeleton != null)
                {
                    skeleton.AnimationState.ClearTracks();
                    skeleton.AnimationState.SetAnimation(0, "fire", false);
                    skeleton.AnimationState.AddAnimation(0, "standby", true, 0.27f);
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

            // During fury an unlock keeps the target, as in the other fury cannons.
            if (seatId == playerInfo.seatId && !playerInfo.isFury)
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
                bulletFury.SetActive(false);

                if (aniObj != null)
                {
                    aniObj.SetActive(false);
                }
                return;
            }

            // Uses the local player's weapons, not this cannon owner's.
            if (Game.players.me.curWeapon.weaponId > Game.players.me.maxWeapon.weaponId)
            {
                bulletFury.SetActive(false);
                aniObj.SetActive(false);
                return;
            }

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

            // Unlike the other fury cannons, fury alone is not enough; rare gun 109 must also be
            // set to 1.
            if (playerInfo.isFury && playerInfo.rareGunDict.ContainsKey("109")
                && playerInfo.rareGunDict["109"] == 1)
            {
                bulletFury.SetActive(true);

                if (aniObj != null)
                {
                    aniObj.SetActive(true);
                }

                Vector2 fishPos = GameView.inst.GetFishPosUI(lockedFishId);
                float length = Vector2.Distance(Position.GetFirePositionUI(Position.GetRelativeSeat(playerInfo.seatId)), fishPos) / 640f;
                // Half scale on x and z makes this beam thinner, while the length uses the same
                // 640-unit ratio.
                bulletFury.transform.localScale = new Vector3(0.5f, length, 0.5f);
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

        public override void PlayRareGunEffect()
        {
            // Without rare gun 109 set to 1, neither effect method does anything.
            if (playerInfo.rareGunDict.ContainsKey("109") && playerInfo.rareGunDict["109"] == 1)
            {
                if (playerInfo.isFury && skeleton != null)
                {
                    skeleton.AnimationState.ClearTracks();
                    skeleton.AnimationState.SetAnimation(0, "changebefore", false);
                    // standby2 loops once 3 s have passed from the start of changebefore.
                    skeleton.AnimationState.AddAnimation(0, "standby2", true, 3f);
                    // aniObj appears 1.5 s into the transition. The call is made by name, so the
                    // method must keep the name ShowCannonEffect.
                    Invoke("ShowCannonEffect", 1.5f);
                }
            }
        }

        public override void StopRareGunEffect()
        {
            if (playerInfo.rareGunDict.ContainsKey("109") && playerInfo.rareGunDict["109"] == 1)
            {
                if (skeleton != null)
                {
                    // With no ClearTracks here, changeafter directly replaces what track 0 is
                    // playing.
                    skeleton.AnimationState.SetAnimation(0, "changeafter", false);
                    skeleton.AnimationState.AddAnimation(0, "standby", true, 3f);
                }
            }
        }

        void ShowCannonEffect()
        {
            aniObj.SetActive(true);
        }

        void HideCannonEffect()
        {
            aniObj.SetActive(false);
        }
    }
}
