/*
 * Previews wings on the player's cannon. Start subscribes to wing events, builds one WingItem per
 * wing id, selects the dressed wing or else the first listed one by triggering "click_wing_item",
 * and loads the player's cannon model, falling back to cannon_1. Each selection loads the wing's
 * name, skill text, remaining time and animated preview, and stores the action button's label key
 * in btnTextStr. OnBtnEquip switches on that key to dress, undress or show how to obtain the wing.
 * A "wing_dress" event for the local user shows a floating tip and rebuilds the list.
 */
using DG.Tweening;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 展示炮台预览
    /// </summary>
    public class WingView : MonoBehaviour
    {
        public Image wingName;
        public GameObject battery;
        public GameObject wingRoot;
        public TextMeshProUGUI wingDes;
        public ScrollRect scrollGunChange;
        public TextMeshProUGUI lebTimeText;
        public GameObject desBg;
        public Text btnText;
        public Text wearTip;
        /// <summary>
        /// Currently selected wing id, set by the click event and read by OnBtnEquip and
        /// SetLeftTime.
        /// </summary>
        public int wingId;

        private GameObject wing;
        private WeaponBase weapon;
        /// <summary>
        /// String key of the button's label; it doubles as the action OnBtnEquip performs.
        /// </summary>
        private string btnTextStr;

        //初始化翅膀Item
        private void InitScrollView()
        {
            //偷懒的方法,直接简单粗暴的删除，其实可以不用删除，制作完毕即可

            for (int i = scrollGunChange.content.childCount - 1; i >= 0; i--)
            {
                // Every old item is removed before the list is rebuilt from Wing.inst's current
                // ids.
                Destroy(scrollGunChange.content.GetChild(i).gameObject);
            }

            int firstId = 0;

            foreach (var i in Wing.inst.GetAllWingIds())
            {
                var temp = Asset.LoadPrefab<WingItem>(scrollGunChange.content.transform, "ui_lobby", "wing_item");
                temp.SetItemData(i);
                // 0 means not yet set, so the first nonzero id is kept.
                if (firstId == 0)
                {
                    //获取第一个翅膀的ID
                    firstId = i;
                }
            }

            // A dressed id of 0 or below means no wing is worn, so the first listed wing is
            // selected; with an empty list, id 0 is sent.
            if (Wing.inst.dressedWingId <= 0)
            {
                EventCenter.Trigger("click_wing_item", firstId);
            }
            else
            {
                EventCenter.Trigger("click_wing_item", Wing.inst.dressedWingId);
            }
        }

        void Start()
        {
            // Subscribed before InitScrollView so the selection it triggers reaches this view.
            EventCenter.Listen("click_wing_item", OnEvtClickWingItem);
            EventCenter.Listen("wing_dress", OnEvtWingDress);

            InitScrollView();

            //加载炮台
            weapon = Asset.LoadPrefab<WeaponBase>(battery.transform, "ui_weapon", "cannon_" + Weapon.inst.gunCrgId);
            // Falls back to cannon_1 when no prefab exists for the current gun.
            if (null == weapon)
            {
                weapon = Asset.LoadPrefab<WeaponBase>(battery.transform, "ui_weapon", "cannon_1");
            }
        }

        private void OnDestroy()
        {
            if (null != weapon)
            {
                Destroy(weapon.gameObject);
                weapon = null;
            }
            EventCenter.Ignore("click_wing_item", OnEvtClickWingItem);
            EventCenter.Ignore("wing_dress", OnEvtWingDress);
        }


        public void OnEvtClickWingItem(object[] arr)
        {
            //在WingItem中进行触发
            wingId = (int)arr[0];

            Config.ConfigWing config = Config.GetConfigWing(wingId);
            wingName.sprite = Asset.LoadSprite("atlas_gun", config.namePicture);

            // The literal text "null" in config marks a wing with no skill description.
            if (config.skillDescribe.Equals("null"))
            {
                wingDes.gameObject.SetActive(false);
            }
            else
            {
                string str = Config.Str(config.skillDescribe);
                // Each '|' becomes a new bulleted line; for example, "a|b" becomes " ·a\n ·b"
                // after the leading bullet is inserted.
                str = str.Replace("|", "\n" + " " + "·");
                str = str.Insert(0, " ·");
                wingDes.text = str;
                wingDes.gameObject.SetActive(true);
            }

            int leftTime = Wing.inst.GetLeftTime(wingId);
            SetLeftTime(leftTime, lebTimeText);

            //销毁旧翅膀对象
            if (null != wing)
            {
                Destroy(wing.gameObject);
                wing = null;
            }

            //创建相应的翅膀对象
            wing = Asset.LoadPrefab(wingRoot.transform, "ui_wing", (10000 + wingId).ToString());

            if (null == wing)
            {
                return;
            }

            //播放相应的翅膀预览动画
            SkeletonGraphic[] spines = wing.GetComponentsInChildren<SkeletonGraphic>();
            if (spines != null)
            {
                foreach (var spine in spines)
                {
                    // Queues the looping "standby" animation on track 0 of each skeleton.
                    spine.AnimationState.AddAnimation(0, "standby", true, 0);
                }
            }

            //设置层级为UI
            Transform[] transforms = wing.GetComponentsInChildren<Transform>(true);
            foreach (var trans in transforms)
            {
                // Includes inactive children, so every part of the preview renders on the UI
                // layer.
                trans.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            //播放动画
            Animator anim = wing.GetComponentInChildren<Animator>();
            if (anim != null)
            {
                anim.Play("Show2");
            }

            // Per-wing scale from config, applied uniformly on all three axes.
            float scale = Config.GetConfigWing(wingId).ui_scale;
            wing.transform.localScale = new Vector3(scale, scale, scale);

            //设置按钮上的文本
            if (Wing.inst.InEffect(wingId))
            {
                //在有效期
                if (Wing.inst.dressedWingId == wingId)
                {
                    btnText.text = Config.Str("string_xiezai");
                    btnTextStr = "string_xiezai";
                }
                else
                {
                    btnText.text = Config.Str("string_zhuangbei");
                    btnTextStr = "string_zhuangbei";
                }
            }
            else
            {
                //不在有效期
                btnText.text = Config.Str("string_huoqu");
                btnTextStr = "string_huoqu";
            }
        }

        /// <summary>
        /// 点击翅膀装配之后，提示
        /// </summary>
        public void OnEvtWingDress(object[] arr)
        {
            // The payload is the user id followed by the wing id; events for other users are
            // ignored.
            long userId = (long)arr[0];
            int wingId = (int)arr[1];

            if (userId != Me.userId)
                return;

            //设置翅膀装配提示
            if (wingId == 0)
            {
                wearTip.text = Config.Str("string_yixiezai");

                // Stopping the running tip and resetting its position makes each event start the
                // animation from the same spot.
                wearTip.gameObject.StopAllActions();
                wearTip.transform.localPosition = new Vector3(-68, 0, 0);
                wearTip.gameObject.RunAction(GAction.Sequence
                (
                    GAction.FadeTo(0.1f, 1),
                    GAction.MoveBy(0.5f, new Vector2(0, 50)),
                    GAction.FadeTo(0.1f, 0)
                ));
            }
            else
            {
                wearTip.text = Config.Str("string_yizhuangbei");

                wearTip.gameObject.StopAllActions();
                wearTip.transform.localPosition = new Vector3(-68, 0, 0);
                wearTip.gameObject.RunAction(GAction.Sequence
                (
                    GAction.FadeTo(0.1f, 1),
                    GAction.MoveBy(0.5f, new Vector2(0, 50)),
                    GAction.FadeTo(0.1f, 0)
                ));
            }

            //装配之后，刷新翅膀状态
            InitScrollView();
        }

        //点击翅膀站路
        //在有效期内
        //1、穿戴
        //不在有效期
        //1、获取
        public void OnBtnEquip()
        {
            switch (btnTextStr)
            {
                case "string_zhuangbei":
                    // Outgoing ids carry the same 10000 offset used for the preview prefab names.
                    NetSender.SendDressWingMsg(wingId + 10000);
                    break;
                case "string_xiezai":
                    NetSender.SendDressWingMsg(0);
                    break;
                case "string_huoqu":
                    MessageBox.Inst.Show(Config.Str(Config.GetConfigWing(wingId).obtain));
                    break;
            }
        }

        private void SetLeftTime(int leftTime, TextMeshProUGUI lab)
        {
            // No time left hides the label entirely.
            if (leftTime <= 0)
            {
                lab.gameObject.SetActive(false);
                return;
            }
            else
            {
                lab.gameObject.SetActive(true);
            }
            // Only these four ids show a countdown; any other wing with time left shows a fixed
            // text.
            if (wingId == 3901 || wingId == 3902 || wingId == 3903 || wingId == 3904)
            {
                if (leftTime < 60)
                {
                    lab.text = Config.Str("string_youxiaoqishengyu1fen");
                }
                else if (leftTime < 60 * 60)
                {
                    lab.text = string.Format(Config.Str("string_youxiaoqishengyuXfen"), leftTime / 60);
                }
                else if (leftTime < 60 * 60 * 24)
                {
                    // Integer division rounds down; for example, 7200 seconds shows 2 hours and 90
                    // seconds shows 1 minute.
                    lab.text = string.Format(Config.Str("string_youxiaoqishengyuXxiaoshi"), leftTime / 60 / 60);
                }
                else
                {
                    lab.text = string.Format(Config.Str("string_youxiaoqishengyuXtian"), leftTime / 60 / 60 / 24);
                }
            }
            else
            {
                lab.text = Config.Str("永久");
            }
        }
    }


}
