/*
 * Runs a boss's catch sequence. When a catch event names this fish with coin scale 3, it reads the
 * reward items and starts the shout sound and fight music. It then plays a fixed timeline: a hurt
 * effect, two small coin rounds, one big round and, for the catcher only, a prize panel. Any other
 * scale destroys the object. GetItemInfo fills gain and the item id and count, and for the local
 * player it registers property events whose ids are later given to the prize and drop effects. The
 * big round destroys the boss view and mask, drops the item and raises boss_end.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 吼啊之神-吼ilong
/// </summary>
namespace Fish
{
    public class GameEffectFish1510 : GameEffectBossBase
    {
        public Animator animator;
        public AnimationClip waitClip;

        //每个boss的状态以及操作指令都应该由他们自身执行, 
        //并且外部只传入命令,而不是对boss进行细小的指令以及参数判断
        //应该是一个行为

        private int laserId = 3106; //龙吼活动专属 龙晶炸弹
        private int laserCount = 1;

        private FishView1510 fishView1510;
        private GameObject fireEffectBone;
        private GameObject maskGo;
        private int laserEvtId;

        private void Start()
        {
            Init();
        }


        /// <summary>
        /// Entries read here: 0 coin scale, 1 seat, 3 fish id, 4 item list, 5 weapon and 11 box id,
        /// so the event array needs at least twelve entries.
        /// </summary>
        protected override void OnEventCatchBoss(params object[] arr)
        {
            int evtFishId = (int)arr[3];
            if (evtFishId != fishId) return;
            int coinScale = (int)arr[0];
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];
            boxId = (int)arr[11];

            GetItemInfo(arr);

            if (evtFishId == fishId)
            {
                if (coinScale == 3)
                {
                    Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", true, gameObject);
                    InitEffect();

                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }

        private void InitEffect()
        {
            // InitEffect needs a FishView1510, because later rounds use its fire bone and
            // animator.
            fishView1510 = GameView.inst.GetFishByFishId(fishId) as FishView1510;
            fireEffectBone = fishView1510.fireEffectBone;
            animator = fishView1510.animatorBone;

            PlayDieClip();

            maskGo = Asset.LoadPrefab(transform, "effect", "boss_mask");

            // The boss view is parented under this object for the rest of the sequence.
            fishView.transform.SetParent(transform);

            // Timeline from the catch: hurt at 1 s, small rounds at 3 s and 7.5 s, the big round
            // at 12 s and the catcher's prize panel at 20 s. This object removes itself at 25 s.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
                GAction.CallFunc(() =>
                {
                    //播放受击
                    fishView1510.hurtEffectGo.SetActive(true);
                }),
                   GAction.DelayTime(2f),
                GAction.CallFunc(() =>
                {
                    //第一轮结算动画
                    PlaySmallEffect();
                }),
                 GAction.DelayTime(4.5f),
                GAction.CallFunc(() =>
                {
                    //第二轮
                    PlaySmallEffect();
                }),
                 GAction.DelayTime(4.5f),
                GAction.CallFunc(() =>
                {
                    //第三轮播放动画第一回合,大动画
                    PlayBigEffect();
                }),
                   GAction.DelayTime(8f),
                GAction.CallFunc(() =>
                {
                    //播放龙晶大奖播放,客户端演示结束
                    if (seatId == Game.seatId)
                        PlayBigwinEffect();
                }),
                  GAction.DelayTime(5f),
                GAction.RemoveSelf()));
        }

        private void PlayDieClip()
        {
            animator.CrossFade("die", 0.2f);
            // Speed is set to 1 so the die clip plays at normal rate whatever speed the animator
            // had before.
            animator.speed = 1;
        }

        #region 奖励效果

        //金币雨,厉害
        private void PlaySmallEffect()
        {
            Asset.LoadPrefab(transform, "effect", "1510_lw_fire00");

            animator.CrossFade("shout", 0.2f);

            CalcCoinEffect(1.7f);

            // The bone is turned off and then on, so its effect is re-enabled from an inactive
            // state on each round.
            fireEffectBone.SetActive(false);
            fireEffectBone.SetActive(true);

            RemoveShoutEffect();

            Audio.PlayEffect("boss_1510_bonus_1");
        }

        //神杖大作战,太牛了
        private void PlayBigEffect()
        {
            CalcCoinEffect(2.5f);

            animator.CrossFade("shout", 0.2f);
            // The fire prefab's own sequence destroys the boss view and mask after 2 s. It then
            // drops the item and raises boss_end 2 s later, which is 16 s into the catch timeline.
            GameObject fireEffectGo = Asset.LoadPrefab(transform, "effect", "1510_lw_fire");
            fireEffectBone.SetActive(false);
            fireEffectBone.SetActive(true);
            //火沙特效飞行,然后角色死亡
            fireEffectGo.RunAction(GAction.Sequence(GAction.DelayTime(2.0f), GAction.CallFunc(delegate ()
            {
                //播放效果结束火沙效果
                Destroy(fishView1510.gameObject);
                Destroy(maskGo);
            }), GAction.DelayTime(2.0f), GAction.CallFunc(delegate ()
            {
                PlayLaserDropEffect();

                EventCenter.Trigger("boss_end", fishId, fishResId);
            })));

            RemoveShoutEffect();

            Audio.PlayEffect("boss_1510_bonus_3");
        }

        //龙晶大奖,这个需要历史记录通知
        private void PlayBigwinEffect()
        {
            // The panel gets the gain and item id and count from GetItemInfo, plus both registered
            // event ids. If no crystal item was in the event, the field defaults of id 3106 and
            // count 1 are used.
            GameEffectLaserDrop laserBig = Asset.LoadPrefab<GameEffectLaserDrop>(transform, "effect", "bigwin_laser");
            laserBig.seatId = seatId;
            laserBig.gain = gain;
            laserBig.itemId = laserId;
            laserBig.itemCount = laserCount;
            laserBig.goldEvtId = evtId;
            laserBig.laserEvtId = laserEvtId;
            Audio.PlayEffect("boss_1510_reward_wheel");
            BGMusicEnd();
            GameEffectSettleBox.Create(laserBig.gameObject, boxId, evtId);
        }
        /// <summary>
        /// 掉落龙晶
        /// </summary>
        private void PlayLaserDropEffect()
        {
            var effect = Asset.LoadPrefab<GameEffectDropLaser>(transform, "effect", "drop_laser");
            // The drop plays on every client, but only the catcher's client gets a settle box and
            // the crystal sound.
            effect.Play(seatId, laserId, laserCount, Vector2.zero, false);

            if (seatId == Game.seatId)
            {
                GameEffectSettleBox.Create(effect.gameObject, boxId, evtId);
                Audio.PlayEffect("drop_crystal");
            }
        }
        #endregion

        #region share
        private void CalcCoinEffect(float delayTime)
        {
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(delayTime), GAction.CallFunc(delegate ()
            {
                // The coins start partway into each round: after 1.7 s for a small round and 2.5 s
                // for the big one.
                GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 5, 3, 100, false);
            })));
        }

        private void RemoveShoutEffect()
        {
            // The named shout effect under the EffectRoot-tagged object is destroyed only if it is
            // found.
            Transform shoutEffect = GameObject.FindGameObjectWithTag("EffectRoot").transform.Find("effect_longhou_y");
            if (shoutEffect) Destroy(shoutEffect.gameObject);
        }


        private void GetItemInfo(params object[] arr)
        {
            // The item list is read only when the array has more than four entries.
            if (arr.Length > 4)
            {
                //测算消息
                List<MsgCommonItem> items = (List<MsgCommonItem>)arr[4];
                for (int i = 0, count = items.Count; i < count; i++)
                {
                    MsgCommonItem item = items[i];
                    switch (item.itemId)
                    {
                        // Item id 1 is the gold gain; for the local player it is registered
                        // through HandlerPlayerProperty and the returned id is kept in evtId.
                        case 1:
                            gain = item.itemCount;
                            if (seatId == Game.seatId)
                                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30f, gain,101);
                            break;
                        // Ids 3106 to 3109 replace the default crystal item. If several appear,
                        // the last one wins, and its registered event id goes to laserEvtId.
                        case 3106:
                        case 3107:
                        case 3108:
                        case 3109:
                            laserCount = item.itemCount;
                            laserId = item.itemId;
                            if (seatId == Game.seatId)
                                laserEvtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(50f, laserCount, laserId);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion
    }
}
