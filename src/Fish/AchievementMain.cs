/*
 * Runs the achievement window. A main list's selected entry unfolds a sub view with a detail list,
 * a legend progress bar shows a rotating big reward, and reward claims play animations. Start
 * builds the main rows and unfolds the current main entry. Everything else is driven by
 * event-center events raised by rows and heard only while the window is enabled: main and sub
 * clicks rebuild or request lists, detail clicks open gaps, and a claim records effect positions
 * that the later get_achievement_reward event animates before requesting fresh data. Selection
 * state shared by these handlers lives on Achievement.inst.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Fish
{
    public class AchievementMain : WindowBase
    {
        public AchievementMainScrollView mainScroll;
        private AchievementSubView subView;
        public ScrollRect mainScrollRect;
        public Text achievePro;
        public GameObject bigReward1;
        public GameObject bigReward2;
        public GameObject bigReward3;
        public GameObject artifact1;
        public GameObject artifact2;
        public GameObject artifact3;
        public GameObject artifact;

        public ActivityTipsPointer mainRewardTips;
        /// <summary>
        /// Degrees per second applied in Update around the local z axis, so one full turn takes 20
        /// seconds.
        /// </summary>
        private float rotateSpeed = 18f;

        public AchievementReward achievementReward;
        public GameObject obEffect;
        public GameObject proObj;
        public GameObject particleAddPoint;
        public GameObject particlePoint;
        public GameObject particleNormal;
        public Image mainIcon;
        public Image proMask;

        List<MsgAchievementInfo.AchieveSub.AchieveDetail> achieveDetails;
        public AchievementDetailScrollView detailScrollView;
        public ScrollRect detailScrollRect;
        private float verticalNormalized;
        private float subListHeight;
        private float detailNormalized;
        private int mainIndex;
        private Vector3 desPos;
        /// <summary>
        /// True from a claim click until 4 seconds pass or the claim animation ends. While it is
        /// set, switching main entries stops obEffect's running actions.
        /// </summary>
        private bool isGetReward;

        /// <summary>
        /// CreateDetailItem checks this before each cell. InitSubDetail clears it, so a batched
        /// build of an earlier list quits at its next cell.
        /// </summary>
        private bool isCoroutine;
        /// <summary>
        /// Stored by OnEvtClickGetReward from the claiming row and read later by
        /// OnEvtShowRewardEff.
        /// </summary>
        private int rewardIndex;
        private Vector2 rewardPos;
        private Vector2 particleStartPos;

        private void OnEnable()
        {
            EventCenter.Listen("on_click_main_achievement_item", OnEvtMainAchieveItem);
            EventCenter.Listen("on_click_sub_achievement_item", OnEvtSubAchieveItem);
            EventCenter.Listen("on_click_detail_achievement_item", OnEvtDetailAchieveItem);
            EventCenter.Listen("click_achievement_reward_btn", OnEvtClickGetReward);
            EventCenter.Listen("get_achievement_reward", OnEvtShowRewardEff);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("on_click_main_achievement_item", OnEvtMainAchieveItem);
            EventCenter.Ignore("on_click_sub_achievement_item", OnEvtSubAchieveItem);
            EventCenter.Ignore("on_click_detail_achievement_item", OnEvtDetailAchieveItem);
            EventCenter.Ignore("click_achievement_reward_btn", OnEvtClickGetReward);
            EventCenter.Ignore("get_achievement_reward", OnEvtShowRewardEff);
        }

        void Start()
        {
            InitMainScroll();
            ShowMainView();
        }

        public void OnBtnClose()
        {
            Audio.PlayEffect("window_hide");
            EventCenter.Trigger("hide_achievement_main");
        }
        public void OnBtnRules()
        {
            UIPopup.Load("ui_achievement", "achievement_rules");
        }

        /// <summary>
        /// Creates one row per main entry in list order and maps each main_id to its row for later
        /// selection. A duplicate main_id would make Dictionary.Add throw.
        /// </summary>
        private void InitMainScroll(int inititalIndex = 0)
        {
            for (int i = 0; i < Achievement.inst.achieveMains.Count; i++)
            {
                var m_Item = mainScroll.Copy(i).GetComponent<AchievementMainItem>();
                m_Item.SetData(i);
                mainScroll.mainItemDic.Add(Achievement.inst.achieveMains[i].main_id, m_Item);
            }
        }

        /// <summary>
        /// The sub view is loaded once into the main scroll content and reused afterwards. Its y is
        /// -73*(mainIndex+1), so mainIndex 2 places it at -219, and the height returned by InitList
        /// is later passed to InsertItem.
        /// </summary>
        private void InitSubView()
        {
            if (subView == null)
            {
                subView = Asset.LoadPrefab<AchievementSubView>(mainScrollRect.content, "ui_achievement", "sub_detail");
            }
            subListHeight = subView.InitList();
            subView.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -(73 * (mainIndex + 1)));
        }

        /// <summary>
        /// Builds detail cells in batches. p passes 10 after the eleventh cell, then the coroutine
        /// waits a frame and restarts the count, so 50 entries spread over five frames. The scroll
        /// goes to the top only after the last cell.
        /// </summary>
        private IEnumerator CreateDetailItem()
        {
            int p = 0;
            for (int i = 0; i < achieveDetails.Count; i++)
            {
                if (!isCoroutine)
                {
                    yield break;
                }
                detailScrollView.Copy(i).GetComponent<AchievementDetail>().SetData(achieveDetails[i], i);
                if(++p > 10)
                {
                    p = 0;
                    yield return new WaitForEndOfFrame();
                }
            }
            detailScrollRect.verticalNormalizedPosition = 1;
        }
        /// <summary>
        /// Picks the main detail list when sub_id is 0 and the sub list otherwise, and folds any
        /// open panel. Lists under 40 entries are built at once; longer ones go through the batched
        /// coroutine.
        /// </summary>
        public void InitDetail()
        {
            detailScrollView.Clear();
            if (Achievement.inst.sub_id == 0)
            {
                achieveDetails = Achievement.inst.mainAchieveDetails;
            }
            else
            {
                achieveDetails = Achievement.inst.achieveDetailsDict[Achievement.inst.sub_id];
            }
            Achievement.inst.isSubUnfold = false;
            if(achieveDetails.Count < 40)
            {
                for (int i = 0; i < achieveDetails.Count; i++)
                {
                    detailScrollView.Copy(i).GetComponent<AchievementDetail>().SetData(achieveDetails[i], i);
                }
                detailScrollRect.verticalNormalizedPosition = 1;
            }
            else
            {
                isCoroutine = true;
                StartCoroutine(CreateDetailItem());
            }
        }

        /// <summary>
        /// Always reads the sub list, so sub_id must be a key of achieveDetailsDict or the indexer
        /// throws.
        /// </summary>
        public void InitSubDetail()
        {
            Achievement.inst.isSubUnfold = false;
            isCoroutine = false;
            detailScrollView.Clear();
            var details = Achievement.inst.achieveDetailsDict[Achievement.inst.sub_id];
            for (int i = 0; i < details.Count; i++)
            {
                detailScrollView.Copy(i).GetComponent<AchievementDetail>().SetData(details[i], i);
            }
            detailScrollRect.verticalNormalizedPosition = 1;
        }

        /// <summary>
        /// arr[0] is the main_id and arr[1] tells whether the row became selected.
        /// </summary>
        private void OnEvtMainAchieveItem(params object[] arr)
        {
            int main_id = (int)arr[0];
            bool isSelect = (bool)arr[1];
            if (isGetReward)
            {
                if (obEffect != null)
                {
                    obEffect.StopAllActions();
                }
            }
            if (isSelect)
            {
                Achievement.inst.isMainUnfold = true;
                Achievement.inst.achievement_id = -1;  //防止点击相同type的mainItem时子view不缩放
                verticalNormalized = mainScrollRect.verticalNormalizedPosition;
                // Selecting the current main entry again rebuilds from cached data. A different
                // entry only stores the new ids, sets listType to 3 and asks the server, without
                // building anything here.
                if (main_id == Achievement.inst.main_id)
                {
                    //点击已展开的旧mainItem
                    Achievement.inst.sub_id = 0;
                    mainScroll.mainItemDic[Achievement.inst.main_id].SetSelected(true);
                    mainIndex = Achievement.inst.GetAchieveMainDataIndex(Achievement.inst.main_id);
                    InitSubView();
                    mainScroll.InsertItem(mainIndex, subListHeight);
                    InitDetail();
                }
                else
                {
                    particlePoint.SetActive(false);
                    particleAddPoint.SetActive(false);
                    isGetReward = false;
                    //点击新的mainItem
                    Achievement.inst.main_id = main_id;
                    Achievement.inst.sub_id = 0;
                    int index = Achievement.inst.GetAchieveMainDataIndex(Achievement.inst.main_id);
                    // An unknown main_id returns before mainIndex changes or a request is sent.
                    if (index < 0)
                    {
                        return;
                    }
                    mainIndex = index;

                    Achievement.inst.listType = 3;

                    NetSender.SendGetAchievementInfo(main_id, 0, 0);
                }
            }
            else
            {
                // Collapsing clears the sub view and restores the main list layout without its
                // gap.
                subView.Clear();
                mainScroll.ResetList();
                Achievement.inst.isMainUnfold = false;
                Achievement.inst.sub_id = 0;             
            }
        }

        /// <summary>
        /// Only a change of sub_id rebuilds the list; clicking the current sub entry again does
        /// nothing. Running claim effects are stopped and their particles hidden before the detail
        /// list is replaced.
        /// </summary>
        private void OnEvtSubAchieveItem(params object[] arr)
        {
            int sub_id = (int)arr[0];
            if (sub_id != Achievement.inst.sub_id)
            {
                if (isGetReward)
                {
                    if (obEffect != null)
                    {
                        obEffect.StopAllActions();
                    }
                }
                particlePoint.SetActive(false);
                particleAddPoint.SetActive(false);
                isGetReward = false;
                Achievement.inst.sub_id = sub_id;
                InitSubDetail();
            }
        }

        /// <summary>
        /// arr[0] is the row index and arr[1] its achievement id.
        /// </summary>
        private void OnEvtDetailAchieveItem(params object[] arr)
        {
            int detail_id = (int)arr[0];
            long achievement_id = (long)arr[1];
            // Maps the row index to a scroll position, with 1 at the top. With 11 children, row 5
            // scrolls to 0.5 in a 0.25 second tween.
            float verticalNormalized = 1.0f - 1.0f * detail_id / (detailScrollView.transform.childCount - 1);
            detailScrollRect.DOVerticalNormalizedPos(verticalNormalized, 0.25f);
            // With no panel open, or with another achievement's panel open, the gap moves to this
            // row. Clicking the row whose panel is already open closes the gap, which pairs with
            // the row's own toggle in AchievementDetail.OnClickDetail.
            if (!Achievement.inst.isSubUnfold)
            {
                Achievement.inst.isSubUnfold = true;
                Achievement.inst.achievement_id = achievement_id;
                detailNormalized = detailScrollRect.verticalNormalizedPosition;
                detailScrollView.InsertItem(detail_id);
            }
            else
            {
                if (Achievement.inst.achievement_id != achievement_id)
                {
                    Achievement.inst.isSubUnfold = true;
                    Achievement.inst.achievement_id = achievement_id;
                    detailNormalized = detailScrollRect.verticalNormalizedPosition;
                    detailScrollView.InsertItem(detail_id);
                }
                else
                {
                    detailScrollView.ResetList();
                    Achievement.inst.isSubUnfold = false;
                }
            }
        }
        
        /// <summary>
        /// Start calls this after InitMainScroll, because the current main_id is looked up in
        /// mainItemDic, which InitMainScroll fills.
        /// </summary>
        public void ShowMainView()
        {
            SetMainProgress();

            mainScroll.mainItemDic[Achievement.inst.main_id].SetSelected(true);
            mainIndex = Achievement.inst.GetAchieveMainDataIndex(Achievement.inst.main_id);

            InitSubView();
            mainScroll.InsertItem(mainIndex, subListHeight);
            InitDetail();
        }

        /// <summary>
        /// The mask sits at 420*pro and is 500*(1-pro) wide, with the width fixed at 100 from 0.8
        /// on. At 5 of 10 it sits at 210 and is 250 wide; at 9 of 10 it sits at 378 and is 100
        /// wide. Three item ids pick the big reward and rotating artifact, other ids leave them as
        /// they were, and a null legend changes nothing.
        /// </summary>
        private void SetMainProgress()
        {
            if (Achievement.inst.legend != null)
            {
                var item = Config.GetItem(Achievement.inst.legend.itemId);
                if (item != null)
                {
                    mainRewardTips.title = Config.Str(item.itemName);
                    mainRewardTips.desc = Config.Str(item.itemDesc);
                    if (item.itemId == 3554)
                    {
                        bigReward1.SetActive(true);
                        bigReward2.SetActive(false);
                        bigReward3.SetActive(false);
                        artifact = artifact1;
                    }
                    else if (item.itemId == 3555)
                    {
                        bigReward1.SetActive(false);
                        bigReward2.SetActive(true);
                        bigReward3.SetActive(false);
                        artifact = artifact2;
                    }
                    else if (item.itemId == 3556)
                    {
                        bigReward1.SetActive(false);
                        bigReward2.SetActive(false);
                        bigReward3.SetActive(true);
                        artifact = artifact3;
                    }
                }

                var pro = 1.0f * Achievement.inst.legend.process / Achievement.inst.legend.total;
                // Zero progress hides the bar object entirely.
                if (pro == 0)
                {
                    proObj.SetActive(false);
                }
                else
                {
                    proObj.SetActive(true);
                }
                achievePro.text = $"{Achievement.inst.legend.process}/{Achievement.inst.legend.total}";
                proMask.transform.localPosition = new Vector3(420 * pro, 0, 0);
                if (pro >= 0.8f)
                {
                    proMask.rectTransform.sizeDelta = new Vector2(100, 24);
                }
                else
                {
                    proMask.rectTransform.sizeDelta = new Vector2(500 * (1 - pro), 24);
                }
            }
        }
        
        /// <summary>
        /// Forwards to the sub item for the current sub_id, which must exist in
        /// achievementSubItems.
        /// </summary>
        public void ClickSubView()
        {
            subView.achievementSubItems[Achievement.inst.sub_id].OnClickItem();
        }

        /// <summary>
        /// arr[0] holds the granted items and arr[3] the points added. An empty item list stops
        /// before any request or animation, and only the first item's event id is raised.
        /// </summary>
        private void OnEvtShowRewardEff(params object[] arr)
        {
            List<MsgGiftItem> items = (List<MsgGiftItem>)arr[0];
            _ = (MsgAchievementInfo.AchieveSub.AchieveDetail)arr[1];
            if (items.Count <= 0)
            {
                return;
            }
            EventCenter.Trigger(PropertyEvents.event_add_property, items[0]._evtId);
            Achievement.inst.listType = 0;
            // listType is set to 0 before the current main and sub lists are requested again;
            // OnEvtMainAchieveItem sets 3 for its own request.
            NetSender.SendGetAchievementInfo(Achievement.inst.main_id, 0, Achievement.inst.sub_id);
            var addAchievementPoint = (int)arr[3];
            if (obEffect != null)
            {
                // The resting position of obEffect is saved. The effect then starts at the
                // claiming row's point label, converted from world space into the anchor's local
                // space, and moves back to the saved spot over 0.6 seconds.
                desPos = obEffect.transform.localPosition;
                obEffect.transform.localPosition = anchor.transform.InverseTransformPoint(particleStartPos);
                obEffect.RunAction(
                    GAction.Sequence(
                        GAction.Show(),
                        GAction.FadeTo(0.1f, 1.0f),
                        GAction.MoveTo(0.6f, desPos).Ease(EaseType.SineOut),
                        GAction.DelayTime(0.1f),
                        GAction.CallFunc(() =>
                        {
                            // When the flight ends, the detail list is refreshed and the points
                            // are added to the legend progress. The text and the mask then tween
                            // with the same 420 and 500 rules as SetMainProgress, and the big
                            // reward is chosen again.
                            proObj.SetActive(true);
                            detailScrollView.RefreshList(rewardIndex);
                            particlePoint.SetActive(true);
                            // Adding the points locally lets the bar move at once. From 5 of 10
                            // with 2 added, the mask tweens to 294 and becomes 150 wide.
                            Achievement.inst.legend.process += addAchievementPoint;
                            var pro = 1.0f * Achievement.inst.legend.process / Achievement.inst.legend.total;
                            achievePro.DOText($"{Achievement.inst.legend.process}/{Achievement.inst.legend.total}", 1);
                            proMask.transform.DOLocalMoveX(420 * pro, 0.6f);
                            if (pro >= 0.8f)
                            {
                                proMask.rectTransform.sizeDelta = new Vector2(100, 24);
                            }
                            else
                            {
                                proMask.rectTransform.sizeDelta = new Vector2(500 * (1 - pro), 24);
                            }
                            particleAddPoint.SetActive(true);
                            Achievement.inst.isSubUnfold = false;
                            var item = Config.GetItem(Achievement.inst.legend.itemId);
                            if (item != null)
                            {
                                mainRewardTips.title = Config.Str(item.itemName);
                                mainRewardTips.desc = Config.Str(item.itemDesc);
                                if (item.itemId == 3554)
                                {
                                    bigReward1.SetActive(true);
                                    bigReward2.SetActive(false);
                                    bigReward3.SetActive(false);
                                    artifact = artifact1;
                                }
                                else if (item.itemId == 3555)
                                {
                                    bigReward1.SetActive(false);
                                    bigReward2.SetActive(true);
                                    bigReward3.SetActive(false);
                                    artifact = artifact2;
                                }
                                else if (item.itemId == 3556)
                                {
                                    bigReward1.SetActive(false);
                                    bigReward2.SetActive(false);
                                    bigReward3.SetActive(true);
                                    artifact = artifact3;
                                }
                            }
                        }
                    ),
                    GAction.Hide(),
                    GAction.DelayTime(1.0f),
                    GAction.CallFunc(() =>
                        {
                            // After the effect hides and a one-second pause, the particles go off
                            // and isGetReward is cleared.
                            particlePoint.SetActive(false);
                            particleAddPoint.SetActive(false);
                            isGetReward = false;
                        })
                        )
                    );
                // The reward icon grows to 1.5 scale in 0.2 seconds. Over the next second it moves
                // to (0, -331) while shrinking to 0, then hides.
                if(achievementReward != null)
                {
                    achievementReward.gameObject.transform.localScale = new Vector3(1, 1, 1);
                    Audio.PlayEffect("achievement_reward");
                    achievementReward.gameObject.StopAllActions();
                    achievementReward.gameObject.RunAction(
                        GAction.Sequence(
                            GAction.Show(),
                                GAction.Sequence(
                                    GAction.ScaleTo(0.2f, 1.5f, 1.5f, 1.0f).Ease(EaseType.SineIn)
                                    ),
                                    GAction.Spawn(
                                        GAction.MoveTo(1f, new Vector2(0, -331f)).Ease(EaseType.SineOut),
                                        GAction.ScaleTo(1f, 0f, 0f, 1.0f).Ease(EaseType.SineOut)
                                  ),
                              GAction.Hide()
                          )
                        );
                }                
            }
        }

        void Update()
        {
            // artifact is whichever big reward was last chosen. Unity's object check skips the
            // rotation while it is unset or destroyed.
            if (artifact)
            {
                artifact.transform.Rotate(0, 0, Time.deltaTime * rotateSpeed, Space.Self);
            }
        }

        /// <summary>
        /// arr holds the reward icon's world position, the point label's world position, the icon
        /// name, the count and the row index, as sent by AchievementDetail.OnBtnReward. The reward
        /// view is placed and filled here but kept inactive until the get_achievement_reward
        /// animation shows it.
        /// </summary>
        private void OnEvtClickGetReward(params object[] arr)
        {
            rewardPos = (Vector2)((Vector3)arr[0]);
            particleStartPos = (Vector2)((Vector3)arr[1]);
            var icon_name = (string)arr[2];
            var count = (int)arr[3];
            rewardIndex = (int)arr[4];

            isGetReward = true;
            // PreventQuickClick clears the flag after 4 seconds, even if no reward event arrives.
            Invoke("PreventQuickClick", 4);
            achievementReward.gameObject.transform.localPosition = anchor.transform.InverseTransformPoint(rewardPos);
            achievementReward.SetRewardData(icon_name, count);
            achievementReward.gameObject.SetActive(false);
            achievementReward.transform.localScale = new Vector3(1, 1, 1);

        }

        private void PreventQuickClick()
        {
            isGetReward = false;
        }

        public void UpdateOffsetsScroll(Vector2 offset)
        {
            // Visibility is computed from the detail content's own anchored position and changes
            // at most once per half cell of movement.
            var rectTransform = detailScrollView.gameObject.GetComponent<RectTransform>();
            detailScrollView.UpdateItemVisible(rectTransform);
        }
    }
}
