/*
 * Shows the newbie task on a panel that slides in from the side and auto-hides after 3.5 seconds,
 * unless the task is finished; an icon button toggles the panel. Start either plays a first-unlock
 * fly effect and shows the icon after 5 seconds, or shows the panel at once. Both paths call
 * RefreshTaskInfo, which fills the name, icons and reward, schedules skill hints, marks target
 * fish and updates progress. Three flags (_isPlayingUnlock, _isPlayingTaskStart,
 * _isTaskPaneVisible) gate every show request. The reward event hides the panel at once and drops
 * the reward items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using UObject = UnityEngine.Object;

namespace Fish
{
    public class NewbieTaskTitleFree : MonoBehaviour
    {
        public GameObject Root;
        public TextMeshProUGUI TaskName;
        public Image TaskIcon;
        public Image RewardIcon;
        public Text RewardNumber;
        public Image ProgressImage;
        public Text ProgressNumber;

        public GameObject FrameEffectObj;
        public GameObject ProgressEffectObj;

        public GameObject CompleteFlagObj;
        public GameObject CompleteTipsObj;
        public GameObject CompleteEffectObj;
        public GameObject TaskStartObj;
        public Button GetRewardButton;
        public Image IconImg;

        /// <summary>
        /// A one-shot 3.5-second timer. It is reset on every show request and advanced in Update
        /// only while the pane is visible.
        /// </summary>
        private readonly Timer _autoHideTimer = Timer.CreateOnceTimer(3.5f);
        private NewbieTaskModel _model;
        /// <summary>
        /// True while the first-unlock effect plays; show requests return early until DelayShowIcon
        /// clears it.
        /// </summary>
        private bool _isPlayingUnlock;
        /// <summary>
        /// True while the task-start banner animates; the banner's callback clears it and then
        /// shows the pane.
        /// </summary>
        private bool _isPlayingTaskStart;
        private bool _isTaskPaneVisible;
        /// <summary>
        /// Mirrors the model's isFinish from the last progress update. While it is set and the pane
        /// is visible, Update keeps the completion effect on.
        /// </summary>
        private bool _isStampVisbile;

        /// <summary>
        /// The model is fetched in Awake so OnEnable handlers and Start can already use it.
        /// </summary>
        private void Awake()
        {
            _model = NewbieTaskModel.inst;
        }

        private void Start()
        {
            TaskStartObj.SetActive(false);
            GetRewardButton.onClick.AddListener(OnClickGetRewardButton);
            IconImg.GetComponent<Button>().onClick.AddListener(OnClickIconButton);
            // When FreeGuideMgr reports a first unlock for this key, the panel and icon stay
            // hidden while a collect effect flies from its start point to the icon. DelayShowIcon
            // restores them after 5 seconds.
            if (FreeGuideMgr.inst.RemoveAndCheckFirstUnlock("DockFreeNewbieTask"))
            {
                _isPlayingUnlock = true;
                Root.SetActive(false);
                IconImg.gameObject.SetActive(false);
                GameEffectItemCollect fly = Asset.LoadPrefab(transform, "ui_effect", "item_collect").GetComponent<GameEffectItemCollect>();
                fly.SrcBundle = "effect";
                fly.SrcPrefab = "ui_unlock_task00";
                fly.DstBundle = "effect";
                fly.DstPrefab = "ui_unlock_task01";
                fly.SrcPoint = fly.GetBeginPosition();
                fly.DstPoint = IconImg.transform.position;
                fly.Play();
                Invoke("DelayShowIcon", 5.0f);
            }
            else
            {
                PlayTaskPaneShowAnim(true);
                RefreshTaskInfo();
            }
        }

        private void Update()
        {
            if (_isTaskPaneVisible)
            {
                // The timer fires once the pane has been visible for 3.5 seconds. For finished
                // tasks the hide call returns early, so the pane stays.
                if (_autoHideTimer.Update(Time.deltaTime))
                {
                    PlayTaskPaneHideAnim(false);
                }
                if (_isStampVisbile && !CompleteEffectObj.activeSelf)
                {
                    CompleteEffectObj.SetActive(true);
                }
            }
        }

        private void OnEnable()
        {
            EventCenter.Listen("EVT_NEWBIE_TASK_SYNC", OnHandleSyncTaskEvent);
            EventCenter.Listen("EVT_NEWBIE_TASK_REWARD_GETED", OnHandleRewardGetedEvent);
            EventCenter.Listen("set_lock_stat", OnHandleUseLockSkillEvent);
            EventCenter.Listen("evt_freeze", OnHandleUseFreezeSkillEvent);
            EventCenter.Listen("EVT_SHOW_MID_TIPS", OnHandleShowTaskStartEvent);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("EVT_NEWBIE_TASK_SYNC", OnHandleSyncTaskEvent);
            EventCenter.Ignore("EVT_NEWBIE_TASK_REWARD_GETED", OnHandleRewardGetedEvent);
            EventCenter.Ignore("set_lock_stat", OnHandleUseLockSkillEvent);
            EventCenter.Ignore("evt_freeze", OnHandleUseFreezeSkillEvent);
            EventCenter.Ignore("EVT_SHOW_MID_TIPS", OnHandleShowTaskStartEvent);
        }

        private void DelayShowIcon()
        {
            IconImg.gameObject.SetActive(true);
            _isPlayingUnlock = false;
            PlayTaskPaneShowAnim(true);
            RefreshTaskInfo();
        }

        /// <summary>
        /// The timer is reset even when a guard returns, so every show request postpones the
        /// auto-hide. fromInitPos true starts the slide from anchor x -150; false starts from the
        /// current position, so a pane caught mid-hide slides back in from there.
        /// </summary>
        private void PlayTaskPaneShowAnim(bool fromInitPos)
        {
            _autoHideTimer.Reset();
            if (_isPlayingUnlock)
            {
                return;
            }
            if (_isPlayingTaskStart)
            {
                return;
            }
            if (_isTaskPaneVisible)
            {
                return;
            }
            _isTaskPaneVisible = true;

            RectTransform rtrans = Root.transform as RectTransform;
            Vector2 anchoredPosition = rtrans.anchoredPosition;

            //某些手机屏幕坐标不准确时，anchoredPosition .x 可能不是-150，界面会位移，进入界面将界面放到相同的位置
            rtrans.anchoredPosition = new Vector2(150,0);
            // The target is read as localPosition while the anchor is at (150, 0), and then the
            // start anchor is applied. MoveTo therefore slides in local space toward the spot
            // matching anchor x 150.
            Vector3 targetPosition = Root.transform.localPosition;

            if (fromInitPos)
            {
                rtrans.anchoredPosition = new Vector2(-150, 0);
            }
            else
            {
                rtrans.anchoredPosition = anchoredPosition;
            }

            Root.StopAllActions();
            Root.RunAction(GAction.Sequence(
                GAction.Show(),
                GAction.MoveTo(0.5f, targetPosition)
            ));
        }

        /// <summary>
        /// immediateHide snaps the pane to anchor x -150 and skips both guards. Otherwise a
        /// finished task keeps the pane on screen, and the pane slides over 0.5 seconds from its
        /// current position to the local position of anchor x -150.
        /// </summary>
        private void PlayTaskPaneHideAnim(bool immediateHide)
        {
            if (immediateHide)
            {
                Root.StopAllActions();
                (Root.transform as RectTransform).anchoredPosition = new Vector2(-150, 0);
                _isTaskPaneVisible = false;
                return;
            }
            if (_model.taskInfo.isFinish)
            {
                return;
            }
            if (!_isTaskPaneVisible)
            {
                return;
            }
            _isTaskPaneVisible = false;

            RectTransform rtrans = Root.transform as RectTransform;
            Vector2 beginPosition = rtrans.anchoredPosition;

            //某些手机屏幕坐标不准确时，anchoredPosition .x 可能不是-150，界面会位移，进入界面将界面放到相同的位置
            rtrans.anchoredPosition = new Vector2(-150, 0);
            Vector3 endPosition = Root.transform.localPosition;

            rtrans.anchoredPosition = beginPosition;
            Root.StopAllActions();
            Root.RunAction(GAction.Sequence(
                GAction.Show(),
                GAction.MoveTo(0.5f, endPosition)
            ));
        }
        private void OnClickIconButton()
        {
            // Toggles on _isTaskPaneVisible, which flips when a slide starts, not when it ends. A
            // click during a slide therefore reverses it from its current position.
            if (_isTaskPaneVisible)
            {
                PlayTaskPaneHideAnim(false);
            }
            else
            {
                PlayTaskPaneShowAnim(false);
            }
        }
        private void OnClickGetRewardButton()
        {
            if (!_model.taskInfo.isFinish)
            {
                return;
            }
            Audio.PlayEffect("get_click");
            _model.ReqGetReward();
        }

        private void OnHandleSyncTaskEvent(object[] arr)
        {
            // Every sync shows the pane from its current spot, so progress updates bring the panel
            // back and restart the auto-hide timer.
            PlayTaskPaneShowAnim(false);
            RefreshTaskInfo();
        }

        private void OnHandleRewardGetedEvent(object[] arr)
        {
            // The immediate hide bypasses the finish guard that otherwise keeps a finished task's
            // pane visible. The reward hint scheduled by UpdateTaskProgress is then cancelled.
            PlayTaskPaneHideAnim(true);
            ShowDropItems();
            Invoke("RefreshTask", 1.5f);
            CancelInvoke("ShowGetRewardHintEffect");
        }

        private void OnHandleUseLockSkillEvent(params object[] arr)
        {
            // arr[0] is cast to an int seat id; other seats leave the hint in place.
            int seatId = (int) arr[0];
            if (seatId != Game.seatId)
            {
                return;
            }
            HideLockHintEffect();
        }

        private void OnHandleUseFreezeSkillEvent(params object[] arr)
        {
            int seatId = (int) arr[0];
            if (seatId != Game.seatId)
            {
                return;
            }
            HideFrozenHintEffect();
        }

        /// <summary>
        /// The banner starts at x = screen width, waits 1.5 seconds and plays a sound. It slides in
        /// over 0.5 seconds to the bottom-center of the screen, converted into this transform's
        /// local space, and holds for 1 second. It then slides to the local origin, clears the
        /// flag, shows the pane from its initial position and hides itself. Without a canvas camera
        /// the target stays at zero.
        /// </summary>
        private void OnHandleShowTaskStartEvent(params object[] arr)
        {
            _isPlayingTaskStart = true;

            Vector2 targetPosition = Vector2.zero;
            float width = Screen.width;
            Canvas canvas = UI.canvas.GetComponent<Canvas>();
            if (canvas != null && canvas.worldCamera != null)
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform,
                    new Vector2(width / 2.0f, 0.0f), canvas.worldCamera, out targetPosition);
            }
            TaskStartObj.transform.localPosition = new Vector3(width, 0.0f, 0.0f);
            TaskStartObj.RunAction(GAction.Sequence(
                GAction.DelayTime(1.5f), GAction.CallFunc(() => { Audio.PlayEffect("mission_start"); }), GAction.Show(),
                GAction.MoveTo(0.5f, new Vector3(targetPosition.x, 0.0f, 0.0f)), GAction.DelayTime(1.0f),
                GAction.MoveTo(0.5f, new Vector3(0.0f, 0.0f, 0.0f)), GAction.CallFunc(() =>
                {
                    _isPlayingTaskStart = false;
                    PlayTaskPaneShowAnim(true);
                }), GAction.Hide()
            ));
        }

        private void RefreshTaskInfo()
        {
            // 任务名称
            if (String.IsNullOrEmpty(_model.taskInfo.taskName))
            {
                // An empty name logs an error and skips the rest of the refresh, including icons
                // and progress.
                Debug.LogError(string.Format("Task {0} name is null or empty.", _model.taskInfo.taskId));
                return;
            }
            TaskName.text = Config.Str(_model.taskInfo.taskName);

            // 任务图标
            if (!string.IsNullOrEmpty(_model.taskInfo.taskIcon))
            {
                TaskIcon.gameObject.SetActive(true);
                // "icon_" names come from the icon atlas. Their scale depends on the loaded
                // sprite's name: 0.4 for gold, 0.23 otherwise.
                if (_model.taskInfo.taskIcon.StartsWith("icon_"))
                {
                    TaskIcon.sprite = Asset.LoadSprite("atlas_icon", _model.taskInfo.taskIcon);
                    TaskIcon.SetNativeSize();
                    if (TaskIcon.sprite.name == "icon_gold")
                    {
                        TaskIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    }
                    else
                    {
                        TaskIcon.transform.localScale = new Vector3(0.23f, 0.23f, 0.23f);
                    }
                }
                else
                {
                    TaskIcon.sprite = Asset.LoadSprite("atlas_newbie_task", _model.taskInfo.taskIcon);
                    TaskIcon.SetNativeSize();
                }
            }
            else
            {
                TaskIcon.gameObject.SetActive(false);
            }

            // 奖励信息
            RewardIcon.sprite = Asset.LoadSprite("atlas_icon", _model.taskInfo.rewardIcon);
            // The scale is chosen from the loaded sprite's name, which is read without a null
            // check on the sprite.
            if (RewardIcon.sprite.name == "icon_gold")
            {
                RewardIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            }
            else
            {
                RewardIcon.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            }
            RewardNumber.text = "x" + _model.taskInfo.rewardCount;

            // 使用道具提示
            if (!_model.taskInfo.isFinish)
            {
                // Hints are scheduled 4 seconds out for unfinished lock or freeze tasks, whatever
                // the current progress; the matching skill event cancels them. Each refresh
                // schedules another one.
                if (_model.taskInfo.taskName == "使用锁定")
                {
                    Invoke("ShowLockHintEffect", 4.0f);
                }
                if (_model.taskInfo.taskName == "使用冰冻")
                {
                    Invoke("ShowFrozenHintEffect", 4.0f);
                }
            }

            // 标记目标鱼
            if (!_model.taskInfo.isFinish)
            {
                List<int> fishIdList = GetFishIdByTaskInfo();
                if (fishIdList.Count > 0)
                {
                    GameView.inst.SetTargetMark(fishIdList);
                }
            }

            // 任务进度
            UpdateTaskProgress();
        }

        /// <summary>
        /// Maps goal icon names to fixed fish ids, the same table as NewbieTaskTitle; unknown names
        /// give an empty list.
        /// </summary>
        private List<int> GetFishIdByTaskInfo()
        {
            List<int> fishIdList = new List<int>();
            switch (_model.taskInfo.taskIcon)
            {
                case "newbie_task_hammer":
                {
                    fishIdList.Add(1403);
                    fishIdList.Add(1408);
                    break;
                }
                case "newbie_task_bit_carb":
                {
                    fishIdList.Add(1401);
                    fishIdList.Add(1406);
                    break;
                }
                case "newbie_task_bomb":
                {
                    fishIdList.Add(1402);
                    fishIdList.Add(1407);
                    break;
                }
                case "newbie_task_mermaid":
                {
                    fishIdList.Add(1502);
                    break;
                }
                case "newbie_task_shake":
                {
                    fishIdList.Add(1504);
                    break;
                }
                case "newbie_task_crocodile":
                {
                    fishIdList.Add(1503);
                    break;
                }
                case "newbie_task_lantern":
                {
                    fishIdList.Add(1505);
                    break;
                }
            }
            return fishIdList;
        }

        /// <summary>
        /// Fill is the clamped current divided by total as a float. For example, current 3 and
        /// total 4 give 0.75, and the glow moves to x 78.
        /// </summary>
        private void UpdateTaskProgress()
        {
            int current = (int) _model.taskInfo.current;
            int total = (int) _model.taskInfo.total;
            current = Mathf.Clamp(current, 0, total);
            string currentStr = "" + (int) current;
            string totalStr = "" + (int) total;
            if (current >= 100000)
            {
                currentStr = Utils.AbbrWan(current);
            }
            if (total >= 100000)
            {
                totalStr = Utils.AbbrWan(total);
            }
            ProgressNumber.text = currentStr + "/" + totalStr;
            ProgressImage.fillAmount = (float) current / total;

            ProgressEffectObj.gameObject.SetActive(true);
            ProgressEffectObj.gameObject.RunAction(GAction.Sequence(
                GAction.MoveTo(0.2f, new Vector3(104 * ProgressImage.fillAmount, 3, 0)),
                GAction.CallFunc(() => { ProgressEffectObj.gameObject.SetActive(false); })
            ));

            // The click hint, tips and frame effect are cleared on every update; only
            // ShowGetRewardHintEffect turns them back on.
            HideGetRewardHintEffect();
            CompleteTipsObj.SetActive(false);
            FrameEffectObj.SetActive(false);
            if (_model.taskInfo.isFinish)
            {
                _isStampVisbile = true;
                // isShowed makes the mark clearing, seal sound and delayed reward hint happen once
                // per task. Later updates only keep the stamp flag set.
                if (!_model.taskInfo.isShowed)
                {
                    _model.taskInfo.isShowed = true;
                    List<int> fishIdList = GetFishIdByTaskInfo();
                    if (fishIdList.Count > 0)
                    {
                        GameView.inst.ClearTargetMark();
                    }
                    Audio.PlayEffect("mission_complete_seal");

                    //等待完成特效播放结束
                    Invoke("ShowGetRewardHintEffect", 5.0f);
                }
            }
            else
            {
                _isStampVisbile = false;
                CompleteEffectObj.SetActive(false);
            }
        }

        /// <summary>
        /// Uses the same reward-name mapping as NewbieTaskTitle.DropItems. The event gets the list
        /// and the fixed point (-300, 150) as separate arguments.
        /// </summary>
        private void ShowDropItems()
        {
            var prizeItemInfos = new System.Collections.Generic.List<MsgCommonItem>();

            int itemId = 0;
            switch (_model.taskInfo.rewardName)
            {
                case "user:chip":
                    itemId = (int) MSG_COMMON_ITEM_ID.CHIP;
                    Audio.PlayEffect("get_coins");
                    break;

                case "user:diamond":
                    itemId = (int) MSG_COMMON_ITEM_ID.DIAMOND;
                    break;

                case "item:13101": // 锁定                        
                    if (_model.taskInfo.rewardCount > 1)
                    {
                        Audio.PlayEffect("get_item_lock_multi");
                    }
                    else
                    {
                        Audio.PlayEffect("get_item_lock_single");
                    }
                    // Splitting on ":1" turns "item:13101" into ["item", "3101"], so itemId is
                    // 3101. A name without ":1" makes indexing [1] throw.
                    itemId = int.Parse(_model.taskInfo.rewardName.Split(new string[] {":1"}, StringSplitOptions.None)[1]);
                    break;

                case "item:13102": // 冰冻                        
                    if (_model.taskInfo.rewardCount > 1)
                    {
                        Audio.PlayEffect("get_item_ice_multi");
                    }
                    else
                    {
                        Audio.PlayEffect("get_item_ice_single");
                    }
                    itemId = int.Parse(_model.taskInfo.rewardName.Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                    break;

                default:
                    if (_model.taskInfo.rewardCount > 1)
                    {
                        Audio.PlayEffect("get_items_multi");
                    }
                    else
                    {
                        Audio.PlayEffect("get_item_single");
                    }
                    itemId = int.Parse(_model.taskInfo.rewardName.Split(new string[] {":1"}, StringSplitOptions.None)[1]);
                    break;
            }
            MsgCommonItem newItem = new MsgCommonItem(itemId, _model.taskInfo.rewardCount);
            prizeItemInfos.Add(newItem);

            var itemToFrom = new Vector2(-300.0f, 150.0f);
            EventCenter.Trigger("EVT_DROP_IN_GAME", prizeItemInfos, itemToFrom);
        }

        /// <summary>
        /// Points the click-task guide at the completion flag's world position and turns on the
        /// tips and frame effects that UpdateTaskProgress cleared.
        /// </summary>
        private void ShowGetRewardHintEffect()
        {
            Vector3 hintPosition = CompleteFlagObj.transform.position;
            FreeGuideHintMgr.SendShowFreeGuideHintEvent(
                EFreeGuideHintType.ClickTask, gameObject, hintPosition, 0.6f, -200.0f);
            CompleteTipsObj.SetActive(true);
            FrameEffectObj.SetActive(true);
        }

        private void HideGetRewardHintEffect()
        {
            FreeGuideHintMgr.SendHideFreeGuideHintEvent(EFreeGuideHintType.ClickTask);
        }

        private void ShowLockHintEffect()
        {
            // Transform.Find returns null if the dock has no "bottom01" child, and reading its
            // position then throws.
            Transform buttonPosition = DockManager.inst.transform.Find("bottom01");
            FreeGuideHintMgr.SendShowFreeGuideHintEvent(
                EFreeGuideHintType.ClickLockSkill, gameObject, buttonPosition.position, 0.6f, -63f);
        }

        private void HideLockHintEffect()
        {
            // Cancelling first stops a still-pending hint from appearing after the skill was used.
            CancelInvoke("ShowLockHintEffect");
            FreeGuideHintMgr.SendHideFreeGuideHintEvent(EFreeGuideHintType.ClickLockSkill);
        }

        private void ShowFrozenHintEffect()
        {
            // Targets the dock child "bottom02"; the same null case as the lock hint applies.
            Transform buttonPosition = DockManager.inst.transform.Find("bottom02");
            FreeGuideHintMgr.SendShowFreeGuideHintEvent(
                EFreeGuideHintType.ClickFrozenSkill, gameObject, buttonPosition.position, 0.6f, -63f);
        }

        private void HideFrozenHintEffect()
        {
            CancelInvoke("ShowFrozenHintEffect");
            FreeGuideHintMgr.SendHideFreeGuideHintEvent(EFreeGuideHintType.ClickFrozenSkill);
        }
    }
}
