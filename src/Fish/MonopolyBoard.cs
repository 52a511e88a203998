/*
 * Drives the board of a dice game. Pressing the button shakes the dice, releasing it sends a move
 * request, and the spin result plays a dice clip and then animates the piece along the positions
 * in move_list. Each leg ends in a callback that either opens a reward panel or calls
 * MoveStepOver, which starts the next leg (a pointer flight or a transfer glide) or ends the turn
 * in MoveOver. The fields moveStep, canMove and canClick carry the turn's state across these
 * callbacks, and only MoveOver resets them. GetPt turns tile indices into board coordinates, and
 * Update keeps the scroll content following the piece every frame.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Screen = UnityEngine.Screen;

namespace Fish
{
    public class MonopolyBoard : MonoBehaviour
    {
        /// <summary>
        /// chessRoot is what travels from tile to tile, while chess is squashed and bounced during
        /// each hop.
        /// </summary>
        public RectTransform chessRoot;
        public RectTransform chess;
        public Transform boardTran;
        public Monopoly monopoly;
        public Image chessImage;
        public Button button;
        public Image diceImage;
        public Image diceMaskImage;
        private Animator diceAnimator;
        public RectTransform content;
        /// <summary>
        /// Index into move_list of the current leg's destination. Leg n runs from move_list[n-1] to
        /// move_list[n], so this starts at 1 and MoveOver puts it back to 1.
        /// </summary>
        private int moveStep = 1;

        private bool needfitContent = false;

        /// <summary>
        /// canMove gates OnBtnPointDown and canClick gates OnBtnPointUp. Each press clears its flag
        /// and only MoveOver sets both again, so one turn cannot be started twice.
        /// </summary>
        private bool canMove = true;
        private bool canClick = true;

        /// <summary>
        /// seq moves chessRoot, and the other two run alongside it on chess for the squash and the
        /// hop. Move kills each one before rebuilding it, so old tweens do not fight new ones.
        /// </summary>
        Sequence seq;
        Sequence moveJumpScaleseq;
        Sequence moveJumpPosseq;


        private void OnEnable()
        {
            EventCenter.Listen("evt_monopoly_map", OnEventMonopolyInitMap);
            EventCenter.Listen("evt_monopoly_spin_end", OnEvtMonopolySpinEnd);
            diceAnimator = diceImage.GetComponent<Animator>();
        }

        private void OnDisable()
        {
            EventCenter.Ignore("evt_monopoly_map", OnEventMonopolyInitMap);
            EventCenter.Ignore("evt_monopoly_spin_end", OnEvtMonopolySpinEnd);
            // Stops the looping sounds so none keeps playing after the board is hidden.
            StopAudioEffect();
        }

        public void OnEventMonopolyInitMap(params object[] arr)
        {
            var msg = (MsgMonopolyMap) arr[0];
            // A non-zero code means the map request failed, and the piece is left where it is.
            if (msg.code != 0)
                return;
            chessRoot.DOAnchorPos(GetPt(MonopolyData.chessIndex), 0.6f);
            // Moving it to the last sibling draws the piece above the tiles.
            chessRoot.SetAsLastSibling();
            Utils.SetHeadSprite(Me.headUrl, chessImage);
            chessRoot.localPosition = GetPt(MonopolyData.chessIndex);
            // Scrolls the content to the stored tile at once instead of easing there.
            FitContentPosImmediately();
        }

        private void OnEvtMonopolySpinEnd(object[] arr)
        {
            MsgMonopolyMove msg = (MsgMonopolyMove) arr[0];
            // A failed spin is treated as a lack of dice items and shows the popup whose close
            // button destroys the whole board.
            if (msg.code != 0)
            {
                OnItemLessForce();
                return;
            }

            // The clip name carries the rolled number, e.g. spinNum 4 plays "shot_4". The 2 s
            // delay below lets it finish before the piece starts moving.
            diceAnimator.Play("shot_" + msg.spinNum);
            Debug.Log("diceAnimator.Play:" + msg.spinNum);
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2f), GAction.CallFunc(delegate
            {
                diceImage.gameObject.SetActive(false);
                diceMaskImage.gameObject.SetActive(false);
                Move(msg);
            })));
            // Ends the shake loop started in OnBtnPointDown.
            Audio.StopEffect("activity_monopoly_shake");
            Audio.PlayEffect("activity_monopoly_throwdice");
        }


        private void Move(MsgMonopolyMove msg)
        {
            if (seq != null)
                seq.Kill();
            if (moveJumpScaleseq != null)
                moveJumpScaleseq.Kill();
            if (moveJumpPosseq != null)
                moveJumpPosseq.Kill();

            // The first leg runs from move_list[0] to move_list[1]. The source may be -1, which
            // GetPt maps to the start square left of tile 1, and both ends are capped at row*col,
            // the last tile.
            var srcIndex = msg.move_list[0];
            var destIndex = msg.move_list[1];
            int maxIndex = MonopolyData.row * MonopolyData.col;
            srcIndex = Mathf.Clamp(srcIndex, -1, maxIndex);
            destIndex = Mathf.Clamp(destIndex, 0, maxIndex);
            // Direction of travel: a backward result walks the same tiles in reverse order.
            var step = destIndex >= srcIndex ? 1 : -1;
            Audio.PlayEffect("activity_monopoly_stepjump");
            // Each tile hop takes 0.3 s, so the hop sound is stopped when the walk should end,
            // e.g. from 3 to 8 after 1.5 s.
            Invoke(nameof(StopJumpAudio), (destIndex - srcIndex) * 0.3f);

            seq = DOTween.Sequence();
            seq.AppendInterval(0.1f);
            moveJumpScaleseq = DOTween.Sequence();
            moveJumpScaleseq.Append(chess.DOScale(new Vector3(1.1f, 0.9f, 1f), 0.1f));
            moveJumpPosseq = DOTween.Sequence();
            moveJumpPosseq.AppendInterval(0.1f);
            // One iteration per tile. chessRoot glides 0.3 s to the next tile while chess
            // stretches and rises for 0.15 s, then squashes and drops for 0.15 s. After their
            // shared 0.1 s lead-in, the three sequences stay in step.
            while (srcIndex != destIndex)
            {
                srcIndex += step;
                int index = srcIndex;
                seq.Append(chessRoot.DOAnchorPos(GetPt(index), 0.3f).SetEase(Ease.Linear));
                moveJumpScaleseq.Append(chess.DOScale(new Vector3(0.9f, 1.1f, 1f), 0.15f).SetEase(Ease.OutCubic));
                moveJumpScaleseq.Append(chess.DOScale(new Vector3(1.1f, 0.9f, 1f), 0.15f).SetEase(Ease.InCubic));
                moveJumpPosseq.Append(chess.DOAnchorPosY(30, 0.15f).SetEase(Ease.OutCubic));
                moveJumpPosseq.Append(chess.DOAnchorPosY(-35, 0.15f).SetEase(Ease.InCubic));
            }

            seq.AppendInterval(0.2f);
            // moveStep is still 1 here, so this checks the rewards of the first leg's destination,
            // which is the same list GetReward reads.
            seq.AppendCallback(() =>
            {
                if (msg.move_rewards[1].Count != 0)
                {
                    GetReward(msg);
                }
                else
                {
                    MoveStepOver(msg);
                }
            });
            // Returns the piece to normal scale once the hops end.
            moveJumpScaleseq.Append(chess.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f));
            needfitContent = true;
        }

        void PlayJumpAudio()
        {
            Audio.PlayEffect("activity_monopoly_stepjump");
        }

        void StopJumpAudio()
        {
            Audio.StopEffect("activity_monopoly_stepjump");
        }

        private void MoveStepOver(MsgMonopolyMove msg)
        {
            // More entries past the current destination mean another leg follows. E.g. with
            // move_list [5, 9, 14] and moveStep 1, 3 > 2, so MoveNext runs the 9→14 leg. On the
            // next check 3 > 3 fails, and 14 becomes the stored chessIndex.
            if (msg.move_list.Length > moveStep+1)
            {
                MoveNext(msg);
            }
            else
            {
                MonopolyData.chessIndex = msg.move_list[msg.move_list.Length - 1];
                MoveOver();
            }
        }


        private void MoveOver()
        {
            // Ends the turn: it clears the leg counter, reopens both button gates and requests
            // task progress again.
            moveStep = 1;
            needfitContent = false;
            canMove = true;
            canClick = true;
            NetSender.SendFishMsg("game", "monopoly_task_notify");
            ButtonShow();
            // With no dice items left, the out-of-items popup appears at once rather than on the
            // next press.
            if (HandlerPlayerProperty.inst.GetItemCount(3564) <= 0)
            {
                OnItemLess();
            }

            diceMaskImage.gameObject.SetActive(true);
        }

        private void MoveNext(MsgMonopolyMove msg)
        {
            moveStep += 1;
            var srcIndex = msg.move_list[moveStep - 1];
            var destIndex = msg.move_list[moveStep];
            // The type of the tile being left picks the animation for the next leg. Only types
            // 10001 and 10004 start one.
            var t = MonopolyMap.mapMoveType[srcIndex];
            if (t == 10001)
            {
                PointerMove(msg);
            }
            else if (t == 10004)
            {
                TransferMove(msg);
            }
        }


        private void TransferMove(MsgMonopolyMove msg)
        {
            var destIndex = msg.move_list[moveStep];
            var srcIndex = msg.move_list[moveStep - 1];
            var pt = GetPt(destIndex);
            var pt1 = GetPt(srcIndex);
            // GetPt gives higher rows a larger y, so this picks the up or the down sound.
            if (pt.y > pt1.y)
            {
                Audio.PlayEffect("activity_monopoly_stepup");
            }
            else
            {
                Audio.PlayEffect("activity_monopoly_stepdown");
            }

            if (seq != null)
                seq.Kill();
            seq = DOTween.Sequence();
            // A single 1.5 s glide straight to the destination, then a 0.5 s pause before rewards
            // or the next leg.
            seq.Append(chessRoot.DOAnchorPos(GetPt(msg.move_list[moveStep]), 1.5f));
            seq.AppendInterval(0.5f);

            seq.AppendCallback(() =>
            {
                // moveStep now points at this leg's destination, so these are that tile's rewards.
                if (msg.move_rewards[moveStep].Count != 0)
                {
                    GetReward(msg);
                }
                else
                {
                    MoveStepOver(msg);
                }
            });
        }


        private void PointerMove(MsgMonopolyMove msg)
        {
            Audio.PlayEffect("activity_monopoly_rocket");
            var destIndex = msg.move_list[moveStep];
            if (seq != null)
                seq.Kill();
            seq = DOTween.Sequence();
            //隐藏上一个传送点
            var srcTran = boardTran.Find("item/pointer_" + msg.move_list[moveStep - 1]);
            // The board's own pointer at the source tile is hidden while a separate effect prefab
            // placed on it flies with the piece. The callback shows the original again and
            // destroys the copy.
            srcTran.gameObject.SetActive(false);
            //拷贝一个传送点
            var pointerTran = Asset.LoadPrefab<RectTransform>(boardTran, "ui_monopoly", "pointer_effect");
            pointerTran.localPosition = srcTran.localPosition;

            //计算朝向
            var pos1 = GetPt(msg.move_list[moveStep - 1]);
            var pos2 = GetPt(msg.move_list[moveStep]);
            var vec2 = pos2 - GetPt(msg.move_list[moveStep - 1]);
            Vector3 rot = new Vector3(0, 0, Vector2.Angle(pos2, pos1));
            //保存默认朝向
            var v3 = pointerTran.localEulerAngles;
            //获取朝向
            pointerTran.up = vec2;
            // Setting up turns the effect along vec2. Its Euler angles are read as the rotation
            // target, and the starting angles are then restored so DORotate can animate from them.
            rot = pointerTran.localEulerAngles;
            //重置默认
            pointerTran.localEulerAngles = v3;


            //计算路程
            var len = Vector2.Distance(pos1, pos2);
            // The effect turns for 2 s, then the piece flies at 200 units per second. The effect's
            // own flight is inserted at 2 s with the same duration, so both travel together, e.g.
            // 420 units take 2.1 s.
            seq.Append(pointerTran.DORotate(rot, 2.0f));
            seq.Append(chessRoot.DOAnchorPos(pos2, len / 200f));
            seq.Insert(2f, pointerTran.DOAnchorPos(pos2, len / 200f));
            seq.AppendInterval(0.5f);

            seq.AppendCallback(() =>
            {
                Audio.StopEffect("activity_monopoly_rocket");
                srcTran.gameObject.SetActive(true);
                Destroy(pointerTran.gameObject);
                if (msg.move_rewards[moveStep].Count != 0)
                {
                    GetReward(msg);
                }
                else
                {
                    MoveStepOver(msg);
                }
            });
        }


        private void GetReward(MsgMonopolyMove msg)
        {
            List<MonoPolyRewardItem> rewardList = msg.move_rewards[moveStep];
            // Callers only come here when this list is non-empty, and the first item's type picks
            // the panel for the whole list.
            int rewardType = rewardList[0].type;

            // Types 0 and 1 show a plain reward panel whose button continues the move chain
            // through MoveStepOver.
            if (rewardType == 0 || rewardType == 1)
            {
                var reward = Asset.LoadPrefab<MonopolyReward>(monopoly.transform, "ui_monopoly", "monopoly_reward");
                reward.InitRewardPanel(rewardList);
                reward.GetComponentInChildren<Button>().onClick.AddListener(delegate
                {
                    Monopoly.CheckRewardGangZhu(rewardList);
                    Destroy(reward.gameObject);
                    MoveStepOver(msg);
                });
            }
            else
            {
                // Any other type shows the finish panel. Its button does not call MoveStepOver;
                // instead it requests the map again, opens the level panel and ends the turn
                // through MoveOver.
                var reward = Asset.LoadPrefab<MonopolyFinalReward>(monopoly.transform, "ui_monopoly", "monopoly_finish");
                reward.Init(false, rewardList);
                reward.GetComponentInChildren<Button>().onClick.AddListener(delegate
                {
                    // When missionId equals the number of mission rewards, a second panel with
                    // finalRewards is shown first, and the turn only ends once that one is closed.
                    if (MonopolyData.missionId == MonopolyData.mission_rewards.Count)
                    {
                        var finalReward = Asset.LoadPrefab<MonopolyFinalReward>(monopoly.transform, "ui_monopoly",
                            "monopoly_finish");
                        finalReward.Init(true, MonopolyData.finalRewards);
                        finalReward.GetComponentInChildren<Button>().onClick.AddListener(delegate {
                            NetSender.SendFishMsg("game", "monopoly_map");
                            Destroy(finalReward.gameObject);
                            OnBtnLevel();
                            MoveOver();
                            Monopoly.CheckRewardGangZhu(MonopolyData.finalRewards);
                        });
                        Destroy(reward.gameObject);
                    }
                    else
                    {
                        NetSender.SendFishMsg("game", "monopoly_map");
                        Destroy(reward.gameObject);
                        OnBtnLevel();
                        MoveOver();
                    }
                    Monopoly.CheckRewardGangZhu(rewardList);
                });
            }
        }




        void ButtonShow()
        {
            // Pops the dice button back in: it scales to 1.1 over 0.3 s, then to 1 over 0.1 s.
            button.gameObject.RunAction(
                GAction.Sequence(
                    GAction.ScaleTo(0.3f, 1.1f, 1.1f, 1.1f),
                    GAction.ScaleTo(0.1f, 1, 1, 1),
                    GAction.CallFunc(delegate { })));
        }

        /// <summary>
        /// Press half of the dice button: it shrinks the button to 0 and shows the shaking dice.
        /// The move request waits for OnBtnPointUp.
        /// </summary>
        public void OnBtnPointDown()
        {
            if (!canMove)
                return;
            // Without items, the press only shows the popup and leaves canMove set, so a later
            // press can try again.
            if (HandlerPlayerProperty.inst.GetItemCount(3564) <= 0)
            {
                OnItemLess();
                return;
            }

            canMove = false;
            button.gameObject.RunAction(
                GAction.Sequence(
                    GAction.ScaleTo(0.05f, 1.1f, 1.1f, 1.1f),
                    GAction.ScaleTo(0.2f, 0, 0, 0)
                ));
            diceImage.gameObject.SetActive(true);
            diceImage.transform.parent.gameObject.RunAction(
                GAction.Sequence(
                    GAction.ScaleTo(0.2f, 1, 1, 1)));
            Audio.PlayEffect("activity_monopoly_shake");
        }

        /// <summary>
        /// Release half: if items are left, it sends the move request, and canClick stays false
        /// until MoveOver.
        /// </summary>
        public void OnBtnPointUp()
        {
            if (!canClick)
                return;
            if (HandlerPlayerProperty.inst.GetItemCount(3564) <= 0)
            {
                return;
            }

            canClick = false;
            SendMove();
        }

        void OnItemLess()
        {
            Debug.Log("OnItemLess");
            var go = Asset.LoadPrefab(monopoly.transform, "ui_monopoly", "monopoly_less_item");
            // The popup's buttons are read in hierarchy order. The second leaves the board
            // (destroying it in the game scene, entering a room from the lobby), and the first
            // closes only the popup.
            var btns = go.GetComponentsInChildren<Button>();
            btns[1].onClick.AddListener(delegate
            {
                if (Global.currentScene == "game")
                {
                    Destroy(this.gameObject);
                }
                else if (Global.currentScene == "lobby")
                {
                    Logic.EnterRoom(0, true);
                }

                Debug.Log("enterRoom");
            });
            btns[0].onClick.AddListener(delegate { Destroy(go); });
        }

        /// <summary>
        /// Same popup as OnItemLess, but its first button destroys the whole board rather than only
        /// the popup.
        /// </summary>
        void OnItemLessForce()
        {
            Debug.Log("OnItemLess");
            var go = Asset.LoadPrefab(monopoly.transform, "ui_monopoly", "monopoly_less_item");
            var btns = go.GetComponentsInChildren<Button>();
            btns[1].onClick.AddListener(delegate
            {
                if (Global.currentScene == "game")
                {
                    Destroy(this.gameObject);
                }
                else if (Global.currentScene == "lobby")
                {
                    Logic.EnterRoom(0, true);
                }

                Debug.Log("enterRoomForece");
            });
            btns[0].onClick.AddListener(delegate { Destroy(this.gameObject); });
        }

        public void OnBtnLevel()
        {
            var level = Asset.LoadPrefab<MonopolyLevel>(monopoly.transform, "ui_monopoly", "monopoly_level");
        }

        public void SendMove()
        {
            NetSender.SendFishMsg("game", "monopoly_move");
        }


        Vector2 GetPt(int index)
        {
            var width = 105;
            var hight = 105;
            var row = MonopolyData.row;
            var col = MonopolyData.col;
            index -= 1;
            float x;
            float y;
            if (index == -1)
            {
                // E.g. with col 5 and row 4: x = -(5 - 2) * 105 = -315, one cell left of tile 1's
                // -210, at tile 1's y of -157.5.
                x = -(col - (col - 1) * 0.5f) * width;
                y = (1 - row) * 0.5f * hight;
                return new Vector2(x, y);
            }

            var line = index / col;

            var i = index % col;

            i = line % 2 == 0 ? i : col - 1 - i;

            x = (i - col * 0.5f) * width + 0.5f * width;
            y = (line - row * 0.5f) * hight + 0.5f * hight;
            return new Vector2(x, y);
        }

        /// <summary>
        /// Runs every frame from Update. y2 is how far the content sits from the position
        /// FitContentPosImmediately would set; outside a 20 unit dead zone, the content moves 3% of
        /// it per frame, e.g. y2 = 200 moves it down 6 units.
        /// </summary>
        void FitContentPos()
        {
            var hight = Screen.height;
            var y = chessRoot.localPosition.y + MonopolyData.row * 105 * 0.5f - hight * 0.5f;
            var y1 = content.sizeDelta.y - (content.localPosition.y + hight) - 150f;
            var y2 = y - y1;
            var dir = y2 > 0 ? 1 : -1;
            if (Mathf.Abs(y2) > 20)
            {
                // Scrolling stops at the ends: there is no further downward step once content y is
                // at or below -100, and no upward step once it reaches the content height minus
                // the screen height.
                if (content.localPosition.y <= -100 && dir > 0)
                    return;
                if (content.localPosition.y >= content.sizeDelta.y - hight && dir < 0)
                    return;
                content.localPosition += new Vector3(0, -y2 * 0.03f, 0);
            }
        }

        /// <summary>
        /// Sets content y to exactly the value at which FitContentPos computes y2 = 0 for the
        /// stored tile, so the per-frame follow starts with nothing to correct.
        /// </summary>
        void FitContentPosImmediately()
        {
            var hight = Screen.height;
            var y = GetPt(MonopolyData.chessIndex).y + MonopolyData.row * 105 * 0.5f - hight * 0.5f;
            var z = content.sizeDelta;
            var z1 = content.localPosition;
            content.localPosition = new Vector3(content.localPosition.x, -y + content.sizeDelta.y - hight - 150f,
                content.localPosition.z);
        }

        void Update()
        {
            FitContentPos();
        }

        void StopAudioEffect()
        {
            Audio.StopEffect("activity_monopoly_rocket");
            Audio.StopEffect("activity_monopoly_shake");
            Audio.StopEffect("activity_monopoly_stepjump");
        }
    }
}
