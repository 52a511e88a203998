/*
 * Room-selection screen with five room cards inside a scrollable list container. Start and the
 * game-data event lay out the list from the player's level and weapon id, lock each room below its
 * minWeapon, and mark rooms whose resource groups are missing; gold changes only recheck locks.
 * Entering a room, by button or by the go2room5 event for room5, downloads any missing groups
 * through Res.SyncGroups before calling Logic.EnterRoom, and retries after half a second on
 * failure. The downloading flag allows one download at a time, and destroyed keeps late callbacks
 * off torn-down views.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using DG.Tweening;

namespace Fish
{
    /// <summary>
    /// V2版本入口
    /// </summary>
    public class LobbyModeNew : MonoBehaviour
    {
        /// <summary>
        /// Static, so the slide-in animation in Refresh plays at most once per app run, not once
        /// per screen instance.
        /// </summary>
        private static bool showed = false;

        public SkeletonGraphic room1;
        public SkeletonGraphic room2;
        public SkeletonGraphic room3;
        public SkeletonGraphic room4;
        public SkeletonGraphic room5;
        public DownloadView download1;
        public DownloadView download2;
        public DownloadView download3;
        public DownloadView download4;
        public DownloadView download5;

        bool destroyed = false;
        bool downloading = false;
        /// <summary>
        /// Container of the room cards; Refresh sets its size and horizontal offset.
        /// </summary>
        public RectTransform list;

        void Start()
        {
            destroyed = false;
            Refresh();
            CheckRoom(room2, 28002);
            CheckRoom(room3, 28003);
            CheckRoom(room4, 28005);
            CheckRoom(room5, 28006);
            CheckAllRoomRes();
            // Loads the lobby_mode_tips popup from ui_lobby every time the screen starts.
            UIPopup.Load("ui_lobby", "lobby_mode_tips", false);
        }

        void CheckAllRoomRes()
        {
            CheckRoomRes(room2, "game2");
            CheckRoomRes(room3, "game2", "game3");
            CheckRoomRes(room4, "game2", "game3", "game4");
            // Room5 needs all four groups, each room adding one group to the previous room's list.
            CheckRoomRes(room5, "game2", "game3", "game4", "game5");
        }

        void OnDestroy()
        {
            destroyed = true;
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_get_hall_gamedata_sucess", OnEvtGameData);
            EventCenter.Listen("gold_info_change", OnEventGoldChanged);
            // go2room5 lets other code enter room5 through the same path as the room5 button.
            EventCenter.Listen("go2room5", Go2Room5);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_get_hall_gamedata_sucess", OnEvtGameData);
            EventCenter.Ignore("gold_info_change", OnEventGoldChanged);
            EventCenter.Ignore("go2room5", Go2Room5);
        }

        void OnEvtGameData(params object[] arr)
        {
            Refresh();
            CheckRoom(room2, 28002);
            CheckRoom(room3, 28003);
            CheckRoom(room4, 28005);
            CheckRoom(room5, 28006);
        }

        void OnEventGoldChanged(params object[] arr)
        {
            CheckRoom(room2, 28002);
            CheckRoom(room3, 28003);
            CheckRoom(room4, 28005);
            CheckRoom(room5, 28006);
        }

        /// <summary>
        /// Two independent steps: first the card layout by level or weapon id, then the list offset
        /// by weapon id alone.
        /// </summary>
        void Refresh()
        {
            // Hides room1 and packs rooms 2 to 4 at x 188, 522 and 856, which are 334 units apart,
            // in a list shrunk to 1046 by 500.
            if (Me.level >= 13 || Me.weaponId >= 2134)
            {
                room1.gameObject.SetActive(false);
                list.sizeDelta = new Vector2(1046, 500);
                room2.GetComponent<RectTransform>().anchoredPosition = new Vector2(188, 0f);
                room3.GetComponent<RectTransform>().anchoredPosition = new Vector2(522, 0f);
                room4.GetComponent<RectTransform>().anchoredPosition = new Vector2(856, 0f);
            }
            // Offset tiers: weapon id 2134 or above puts the list at -680, and 2127 to 2133 puts
            // it at -334, one card step. For example, weapon id 2130 at level 5 keeps room1
            // visible and still gets -334.
            if (Me.weaponId >= 2134)
            {
                list.anchoredPosition = new Vector2(-680, 0);
                return;
            }
            else if (Me.weaponId >= 2127)
            {
                list.anchoredPosition = new Vector2(-334, 0);
                return;
            }
            else
            {
                // Below 2127 the list starts at -680 and, after a 1 s pause, slides to 0 over 2 s.
                // Later Refresh calls leave the list position unchanged because showed is already
                // set.
                if (!showed)
                {
                    showed = true;
                    list.anchoredPosition = new Vector2(-680f, 0);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(1.0f);
                    seq.Append(list.DOAnchorPosX(0f, 2.0f));
                }
            }
        }

        /// <summary>
        /// Same locking rule as the room cards use: weapon id below minWeapon plays the looping
        /// dark animation and shows the lock child.
        /// </summary>
        void CheckRoom(SkeletonGraphic room, int roomId)
        {
            RoomList.RoomInfo roomInfo = RoomList.inst.GetRoomInfo(roomId);
            var lockObj = room.transform.Find("lock").gameObject;
            if (Me.weaponId < roomInfo.minWeapon)
            {
                if (room.AnimationState != null)
                {
                    room.AnimationState.SetAnimation(0, "dark", true);
                }
                lockObj.SetActive(true);
            }
            else
            {
                lockObj.SetActive(false);
            }
        }

        //检查场景资源
        void CheckRoomRes(SkeletonGraphic room, params string[] pkgs)
        {
            var downloadIcon = room.transform.Find("download_waiting").gameObject;
            if (Res.CheckGroups(null, pkgs) > 0)
            {
                if (!destroyed)
                {
                    downloadIcon.SetActive(true);
                    downloadIcon.GetComponent<DownloadView>().ShowDownload();
                }
            }
            else
            {
                if (!destroyed)
                {
                    downloadIcon.SetActive(false);
                }
            }
        }
        #region 点击进入新手场
        /// <summary>
        /// 实验场。无需下载资源。
        /// </summary>
        public void OnBtnRoom1()
        {
            Logic.EnterRoom(28001, true);
        }

        void EnterRoom(int roomId, SkeletonGraphic room, DownloadView downloadView, params string[] groups)
        {
            if (downloading) return;

            // count is the number of missing groups; zero skips the download and enters directly.
            int count = Res.CheckGroups(null, groups);
            if (count > 0)
            {
                downloading = true;
                downloadView.gameObject.SetActive(true);
                downloadView.ShowWaiting(count);

                RoomList.RoomInfo roomInfo = RoomList.inst.GetRoomInfo(roomId);

                Res.SyncGroups(delegate (float percent)
                {
                    if (!destroyed) downloadView.SetProgress(percent);
                },
                delegate (bool succss)
                {
                    // Reset before branching so the retry's EnterRoom call passes the downloading
                    // guard.
                    downloading = false;
                    if (succss)
                    {
                        if (!destroyed)
                        {
                            downloadView.gameObject.SetActive(false);
                            // Refreshing every marker clears them on lower rooms whose groups were
                            // included in this download.
                            CheckAllRoomRes();
                            Logic.EnterRoom(roomId, true);
                        }
                    }
                    else
                    {
                        Debug.LogWarningFormat("Enter room failed! room={0}", roomId);
                        // Retries with the same arguments after 0.5 s through ReEnterRoom,
                        // repeating for each failure.
                        StartCoroutine(ReEnterRoom(roomId, room, downloadView, groups));
                    }
                }, groups);
            }
            else
            {
                Logic.EnterRoom(roomId, true);
            }

        }

        IEnumerator ReEnterRoom(int roomId, SkeletonGraphic room, DownloadView downloadView, params string[] groups)
        {
            yield return new WaitForSeconds(0.5f);
            EnterRoom(roomId, room, downloadView, groups);
        }

        #endregion

        #region 点击进入2号场
        /// <summary>
        /// 2号场。
        /// </summary>
        public void OnBtnRoom2()
        {
            EnterRoom(28002, room2, download2, "game2");
        }
        #endregion

        #region 点击进入3号场
        /// <summary>
        /// 3号场。
        /// </summary>
        public void OnBtnRoom3()
        {
            EnterRoom(28003, room3, download3, "game2", "game3");
        }
        #endregion

        #region 点击进入4号场
        /// <summary>
        /// 4号场。
        /// </summary>
        public void OnBtnRoom4()
        {
            EnterRoom(28005, room4, download4, "game2", "game3", "game4");
        }

        public void OnBtnRoom5()
        {
            EnterRoom(28006, room5, download5, "game2", "game3", "game4", "game5");
        }

        /// <summary>
        /// Handler for go2room5. It ignores its arguments and is subject to the same downloading
        /// guard as the button.
        /// </summary>
        void Go2Room5(params object[] arr)
        {
            EnterRoom(28006, room5, download5, "game2", "game3", "game4", "game5");
        }
        #endregion
    }
}
