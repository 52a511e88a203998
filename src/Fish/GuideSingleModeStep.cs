/*
 * Drives the guide dialog through a chain of config steps. Enter loads a step and hides the
 * dialog, then shows it at once or after the step's start event. OnClick reports the finished
 * step, enters the next one, and for click type 2 runs the finished step's action. The start-event
 * listener is removed when it fires or when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 单机新手关的引导步骤(ct_guide): 步骤的 event 触发时(空: 立即)显示引导对话框(本节点)和手指;
    // 点击对话框: clickType 1 进入下一步, 2 先执行 clickAction(fire 开炮 / lock 锁定 / freeze 冰冻 / room 进真实房间);
    // 每完成一步向服务器提交(commit_user_guide_mission), 最后一步结束新手引导(new_user_guide_finish)
    public class GuideSingleModeStep : MonoBehaviour
    {
        public const int FIRST_STEP = 20001;

        public Text text;
        public GameObject finger;

        private Config.ConfigGuideInfo step;

        private void Start()
        {
            Enter(FIRST_STEP);
        }

        private void OnDestroy()
        {
            // Drops a listener still waiting for a start event, so a destroyed object is not
            // called back.
            IgnoreStartEvent();
        }

        private void Enter(int id)
        {
            step = Config.GetConfigGuideInfo(id);
            // The dialog stays hidden until the step is shown. A missing config entry ends the
            // chain with the dialog hidden.
            gameObject.SetActive(false);
            if (step == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(step.startEvent))
            {
                Show();
            }
            else
            {
                EventCenter.Listen(step.startEvent, OnStartEvent);
            }
        }

        private void OnStartEvent(object[] arr)
        {
            // Unsubscribes before showing, so the step reacts to its event only once.
            IgnoreStartEvent();
            Show();
        }

        private void IgnoreStartEvent()
        {
            if (step != null && !string.IsNullOrEmpty(step.startEvent))
            {
                EventCenter.Ignore(step.startEvent, OnStartEvent);
            }
        }

        private void Show()
        {
            gameObject.SetActive(true);
            // A flag equal to 1 turns the text or the finger on; any other value hides it.
            text.text = step.isShowText == 1 ? step.guideText : "";
            finger.SetActive(step.showFinger == 1);
        }

        public void OnClick()
        {
            // While the dialog is hidden and waiting for the next step's event, clicks are
            // ignored, so that step cannot be committed before it is shown.
            if (step == null || !gameObject.activeSelf)
            {
                return;
            }
            // Enter replaces step, so the finished step is kept here for the commit and the
            // action.
            Config.ConfigGuideInfo done = step;
            NetSender.SyncGuideStep(done.guideId, HandlerPlayerProperty.inst.gold, HandlerPlayerProperty.inst.diamond);
            // The next step is entered before the action runs, so its start-event listener is
            // already in place when the action takes effect.
            Enter(done.nextId);
            if (done.clickType == 2)
            {
                DoAction(done.clickEvent);
            }
        }

        // 引导鱼: 1 金币鱼, 2 锤子鱼, 3 BOSS(见 GameSingleMode)
        private void DoAction(string action)
        {
            switch (action)
            {
                case "fire":
                    // fire shows the player's battery and lets the gold fish die.
                    EventCenter.Trigger("evt_on_show_my_battery", 1);
                    SkillFireSingleMode.goldFishDie = true;
                    break;
                case "lock":
                    SkillFireSingleMode.HammerFishDie = true;
                    // lock lets the hammer fish die, forces the lock id to 2 and presses the lock
                    // control.
                    SkillLockSingleMode.forceLockId = 2;
                    GuideSingleModeLock.inst.OnClick();
                    break;
                case "freeze":
                    SkillFireSingleMode.bossDie = true;
                    // freeze clears the forced lock, lets the boss die, turns on diamond drops,
                    // and enables and presses the freeze control.
                    SkillLockSingleMode.forceLockId = 0;
                    GameSingleMode.dropDiamond = true;
                    GuideSingleModeFreeze.inst.AllowUse();
                    GuideSingleModeFreeze.inst.OnClick();
                    break;
                case "room":
                    // room tells the server the forced guide is finished, then loads the game
                    // scene. Any other action name does nothing.
                    NetSender.ForceGuideFinish(HandlerPlayerProperty.inst.gold, HandlerPlayerProperty.inst.diamond);
                    SceneLoading.LoadScene("game", "game");
                    break;
            }
        }
    }
}
