/*
 * Drives the loading screen. Sync starts a resource sync for the given groups, shows the download
 * size in MB when there is anything to fetch, and stores the completion callback. Progress reports
 * only ever move the two sliders and their particles forward. A failed sync is retried after half
 * a second with the same groups, and on success FinishLoading fills the bars and the callback
 * runs. Tips rotate randomly every five seconds, and the destroyed flag keeps late progress
 * callbacks from touching the UI.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Fish;

namespace Fish
{
    public class Loading : MonoBehaviour
    {
        /// <summary>
        /// Static, so the tip currently shown can be read without a reference to this component.
        /// </summary>
        public static string tips;

        #region public var
        
        public GameObject bg1;
        public GameObject bg2;
        public Slider slider1;
        public Slider slider2;
        public TextMeshProUGUI tips1;
        public TextMeshProUGUI tips2;
        public TextMeshProUGUI detail;
        public TextMeshProUGUI percent;
        public RectTransform particle;
        public RectTransform particle2;
        #endregion

        #region private var
        //进度条长度
        private float sliderWidth;
        //伪进度
        private float dummyProgress;
        //真实进度
        private float realProgress;
        
        //销毁
        private bool destroyed = false;

        //资源组名称
        private string[] _groupNames;
        //资源同步成功回调
        private Action _OnSync;
        //资源总大小(MB)
        private int totalSize;
        #endregion

        /// <summary>
        /// Each entry is passed through Config.Str before display.
        /// </summary>
        private string[] tipsText = new string[]
        {
            "10000倍炮可开启锻造功能~",
            "商城里的免费礼包，每天都能领取",
            "升级炮台可解锁道具奖励",
            "VIP可享有专属炮台",
            "金币破产不要慌，开运福利来帮忙",
            "鸿运金每天可领取4次",
            "10000倍炮捕获黄金鱼，可以掉落锻造水晶"
        };

        void Start()
        {
            destroyed = false;

            var rect = slider1.GetComponent<RectTransform>();
            // Width of the slider's rect, used to place the particles at progress × width.
            sliderWidth = rect.rect.width;

            detail.text = "";
            percent.text = "";

            tips1.text = Config.Str("正在加载资源");
            dummyProgress = 0.0f;
            realProgress = 0.0f;
            tips2.text = tips = Config.Str(tipsText[UnityEngine.Random.Range(0, tipsText.Length)]);


            // First tip change after 5 s, then every 5 s.
            InvokeRepeating("ChangeTips", 5, 5);
        }

        void OnDestroy()
        {
            destroyed = true;
        }

        void ChangeTips()
        {
            tips2.text = tips = Config.Str(tipsText[UnityEngine.Random.Range(0, tipsText.Length)]);
        }

        /// <summary>
        /// bg1 is shown for login with no next scene, for boot to login, and for login to lobby;
        /// every other pair shows bg2. currScene must be non-null because Equals is called on it.
        /// </summary>
        public void LoadBg(string currScene,string nextScene)
        {
            
            //启动大厅
            if (currScene.Equals("login") && nextScene == null)
            {
                bg1.SetActive(true);
                bg2.SetActive(false);
                return;
            }
             //启动场景
             if (currScene == "boot" && nextScene == "login"||(currScene == "login" && nextScene == "lobby"))
            {
                bg1.SetActive(true);
                bg2.SetActive(false);
                return;
            }
           
            bg1.SetActive(false);
            bg2.SetActive(true);
        }
        public int Sync(Action OnSync, params string[] groups)
        {
            _OnSync = OnSync;
            _groupNames = groups;
            int totalSizes = Res.SyncGroups(OnProgress, OnFinish, _groupNames);
            if (totalSizes > 0 && !destroyed)
            {
                tips1.text = Config.Str("正在为您下载更新资源包");
                // Rounds bytes up to whole MB: 1,048,577 bytes gives 2, and 1,048,576 gives 1.
                totalSize = (totalSizes + 1048576 - 1) / 1048576;
                percent.text = string.Format(Config.Str("共{0}MB"), totalSize);
            }
            else
            {
                tips1.text = Config.Str("加载完毕，祝您游戏愉快");
                percent.text = "";
            }
            return totalSizes;
        }

        void OnProgress(float percent)
        {
            if (!destroyed)
            {
                // Progress never moves backward, because a report lower than realProgress is
                // ignored.
                if (percent > realProgress)
                {
                    realProgress = percent;
                }
                slider1.value = realProgress;
                slider2.value = realProgress;
                particle.anchoredPosition = new Vector2(sliderWidth * realProgress, 0.0f);
                particle2.anchoredPosition = new Vector2(sliderWidth * realProgress, 0.0f);
                if (totalSize > 0)
                {
                    // The percentage is truncated, so 0.456 shows 45%.
                    this.percent.text = string.Format(Config.Str("共{0}MB 已加载{1}%"), totalSize, (int)(realProgress * 100));
                }
            }
        }

        public void FinishLoading()
        {
            if (!destroyed)
            {
                tips1.text = Config.Str("加载完毕，祝您游戏愉快");
                slider1.value = 1.0f;
                slider2.value = 1.0f;
                particle.anchoredPosition = new Vector2(sliderWidth, 0.0f);
                particle2.anchoredPosition = new Vector2(sliderWidth, 0.0f);
            }
        }

        /// <summary>
        /// Creeps progress from 0 to 25% in steps of 0.002 every 0.02 s (about 2.5 s), then to 30%
        /// in steps of 0.0005 every 0.05 s (about 5 s). Each loop stops early once real progress
        /// reaches 1.
        /// </summary>
        IEnumerator UpdateProgress()
        {
            //0->25%
            while (realProgress < 1.0f && dummyProgress < 0.25f)
            {
                yield return new WaitForSeconds(0.02f);
                dummyProgress += 0.002f;
                OnProgress(dummyProgress);
            }
            //25% -> 30%
            while (realProgress < 1.0f && dummyProgress < 0.3f)
            {
                yield return new WaitForSeconds(0.05f);
                dummyProgress += 0.0005f;
                OnProgress(dummyProgress);
            }
        }
        void OnFinish(bool success)
        {
            if (success)
            {
                FinishLoading();
                _OnSync?.Invoke();
            }
            else
            {
                // On failure the group names are logged and a retry is scheduled.
                Debug.LogWarningFormat("sync failed! groupNames={0}", string.Join(",", _groupNames));
                StartCoroutine(ResyncGroups());
            }
        }

        IEnumerator ResyncGroups()
        {
            // Retries with the same callbacks after 0.5 s, so a further failure comes back through
            // OnFinish and schedules another retry. totalSize is not recomputed.
            yield return new WaitForSeconds(0.5f);
            Res.SyncGroups(OnProgress, OnFinish, _groupNames);
        }
    }

}
