/*
 * Runs the chest-picking mini-game and then a prize wheel, driven by server replies. The
 * mini_game_draw reply opens the chosen box with win. Two seconds later the other boxes reveal
 * random leftover values times the multiplier, and four seconds after that the wheel appears. The
 * start button sends a request. The mini_spin_over reply registers a pending property event, spins
 * the wheel to the returned index, and schedules the gold rain, closing animation and big-win
 * effect before the window hides and removes itself. The fields win, totalWin and selectIdx carry
 * reply data into these delayed callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;

namespace Fish
{
    //幽灵船长 开箱子小游戏
    public class PhantomChief : WindowBase
    {
        public int selectIdx = 0;
        public int win = 0;
        public int totalWin = 0;
        public int curScore = 0;
        int evtId = 0;
        /// <summary>
        /// Values shown on the boxes the player did not pick. The picked value is removed in
        /// OnEventMiniGameDraw so no other box repeats it.
        /// </summary>
        public List<int> rewardList = new List<int>() { 30, 40, 80, 100, 150 };//非选中游戏币
        public PhantomChiefBox[] boxes;
        public Text textScore;
        public GameObject part1;
        public GameObject part2;
        public Image spin;
        public Button btnStart;
        public Animator ani;
   
        // Use this for initialization
        void Start()
        {
            Audio.PlayEffect("phantom_chief_on");
        }

        private void OnEnable()
        {
            EventCenter.Listen("mini_game_draw", OnEventMiniGameDraw);
            EventCenter.Listen("mini_spin_over", OnEventSpinOver);
        }

        private void OnDisable()
        {
            Audio.StopEffect("phantom_chief_effect");
            EventCenter.Ignore("mini_game_draw", OnEventMiniGameDraw);
            EventCenter.Ignore("mini_spin_over", OnEventSpinOver);
        }

        void OnEventMiniGameDraw(object[] arr)
        {
            int result = (int)arr[0];
            // Fields used: [0] result, [2] chosen box index, [3] win, [4] total after the win, [5]
            // gold of the picked box.
            int test = (int)arr[2];
            win = (int)arr[3];
            totalWin = (int)arr[4];
            int selectGold = (int)arr[5];
            selectIdx = test;
            // List.Remove drops only the first matching value and does nothing if the value is
            // absent.
            rewardList.Remove(selectGold);
            // The total before this win.
            curScore = totalWin - win;
            // Opens the box on result 1 or a zero win; any other reply changes nothing on screen.
            if (result == 1 || win == 0)//成功开宝箱
            {
               boxes[test].ShowOpenChest(win);
                gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(2),
                    GAction.CallFunc(ShowOtherBox),
                    GAction.DelayTime(4),
                    GAction.CallFunc(ShowSpin)
                    ));             
            }
        }

        //展示转盘
        void ShowSpin()
        {
            // The wheel text starts at win. ShowGoldRain later rolls it from totalWin-win up to
            // totalWin.
            textScore.text = Utils.MoneyFormat(win, 5);
            ani.SetInteger("aniType", 1);
        }

        //转盘开始按钮
        public void OnBtnStart()
        {
            NetSender.PhantomChief();
        }
        //转盘转动
        void OnEventSpinOver(object[] arr)
        {
            int index = (int)arr[0];
            win = (int)arr[1];
            totalWin = (int)arr[2];
       
            // The returned id is kept for BigWin, which passes it to GameEffect.
            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(20f, totalWin, 101);
            Audio.PlayEffect("phantom_chief_spin");
            // Example for index 1: angle -120, lastAngle -3720. The three rotations add -720,
            // -3000 and -720, totalling -4440, which is twelve turns plus -120.
            float angle = -_GetSpinAngle(index);
            int lastAngle = (int)angle - (360 * 10);
    
            spin.gameObject.RunAction(GAction.Sequence(
                GAction.RotateBy(1f, -360 * 2).Ease(EaseType.CubicIn),
                GAction.RotateBy(3.5f, lastAngle + (360 * 2)),
                GAction.RotateBy(10f, -360 * 2).Ease(EaseType.QuintOut)
                ));
        
            // Runs at once, so AfterSpin's delays count from the start of the 14.5 second spin.
            // Its 10 second gold rain lands inside the final eased phase.
            AfterSpin();
        }

        public int _GetSpinAngle(int index)
        {
            // Indexes 0 to 5 map to wheel angles 60 degrees apart; any other index gives 0.
            int angle = 0;
            switch (index)
            {
                case 0:
                    angle = 300;
                    break;
                case 1:
                    angle = 120;
                    break;
                case 2:
                    angle = 240;
                    break;
                case 3:
                    angle = 60;
                    break;
                case 4:
                    angle = 180;
                    break;
                case 5:
                    angle = 360;
                    break;
            }

            return angle;
        }
        //转动结束后调用
        void AfterSpin()
        {
            // Timeline from spin start: gold rain at 10 s, closing animation at 15 s, big win at
            // 16.5 s, then hide and remove.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(10f),
                GAction.CallFunc(ShowGoldRain),
                GAction.DelayTime(5),
                GAction.CallFunc(() => { ani.SetInteger("aniType", 2); }),
                GAction.DelayTime(1.5f),
                GAction.CallFunc(BigWin),
                GAction.Hide()
                ,GAction.RemoveSelf()
                ));
        }

        void BigWin()
        {
            GameEffect.inst.BigWin(totalWin, evtId, 0);
        }

        //展示宝箱其他奖励
        void ShowOtherBox()
        {
            // Each unpicked box draws a value from rewardList and removes it, so no two boxes show
            // the same value.
            for (int i = 0; i < boxes.Length; i++)
            {
                if (i != selectIdx)
                {
                    var box = boxes[i];
                    int index = UnityEngine.Random.Range(0, rewardList.Count - 1);
                    box.BoxOpenOther(rewardList[index] * MiniGame.Inst.multi);
                    rewardList.RemoveAt(index);
                }
            }
        }

        //滚动数字动画
        void RollNumber(float delay, Text fnt, long from, long dest, uint times)
        {
            // Integer step: going from 0 to 1000 in 40 steps gives 25, so 39 values from 25 to 975
            // are followed by exactly 1000. times must not be zero.
            long add = (dest - from) / (long)(ulong)times;
            List<long> numArr = new List<long>();
            for (uint i = 0; i < (ulong)(times - 1); i++)
            {
                from += add;
                numArr.Add(from);
            }
            numArr.Add(dest);
            int cnt = 0;
            // Shows one value every 1/30 s. The captured cnt advances on each call, so 40 steps
            // take about 1.33 s.
            fnt.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delay),
                GAction.Repeat(GAction.Sequence(
                    GAction.DelayTime(1f/30),
                    GAction.CallFunc(() =>
                    {
                        fnt.text = Utils.MoneyFormat(numArr[cnt], 5);
                        cnt++;
                    })), times)));
        }

        //下雨动态效果
        void ShowGoldRain()
        {
            Audio.PlayEffect("phantom_chief_gold_fly");
            RollNumber(1, textScore, totalWin - win, totalWin, 40);
            // Sets tPrarent right after adding the component, before its Start runs, so cloned
            // coins go under part2.
            Asset.LoadPrefab(part2.transform, "ui_mini_game","mermaid_gold_fly").AddComponent<PhantomChiefGoldRain>().tPrarent = part2.transform;
        }
    }
}
