/*
 * A MonoBehaviour plays a video into a 1920x1080 RenderTexture shown by a RawImage. Awake sets up
 * the player: an optional URL, the end and start callbacks, and the skip button. The image stays
 * disabled until the player reports that it has started. Playback ends either by reaching the end
 * or through skip; both paths go through EndReached, which invokes finishMovie and hides the panel
 * above topSide. OpenSkipBtn toggles a 0.25-second slide of the top and bottom bars, which Update
 * animates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;


namespace Fish
{
    public class PlayMovie:MonoBehaviour
    {
        [Header("只修改url，调用playfunc即可")]
	    public string url = "";

        public VideoPlayer vp;
        public RawImage targetUI;
        public Button btn_skip;
        
        //相关动画控制
        public RectTransform topSide;
        public RectTransform bottomSide;
        private float targetTime = 0.25f;
        private bool needOpenSkip;
        private float moveTime;


        private void Awake()
        {
            // A non-blank url gets the current local time appended as a 14-digit query value, so
            // the requested URL changes every second; a blank url leaves vp.url as set on the
            // component.
            if(!string.IsNullOrEmpty(url.Trim()))
                vp.url = url + "?t=" + DateTime.Now.ToString("yyyyMMddHHmmss"); 
            
            vp.loopPointReached += EndReached;
            
            RenderTexture renderTexture = new RenderTexture((int)1920, (int)1080, 0);
            
            targetUI.texture = renderTexture;
            targetUI.gameObject.SetActive(true);
            // The object is active but the image is disabled, so nothing is drawn until StartD
            // enables it when playback begins.
            targetUI.enabled = false;
            AdapterMovieImage();
            if(btn_skip) btn_skip.onClick.AddListener(StopFunc);
            vp.targetTexture = renderTexture;
            
            vp.started += StartD;
            
        }

        void StartD(VideoPlayer _vp)
        {
            Debug.Log("xxl start ======= ："+_vp.length);
            targetUI.enabled = true;
            // Requires child objects named img_left and img_right under the image; Find returns
            // null when either is missing.
            targetUI.transform.Find("img_left").gameObject.SetActive(true);
            targetUI.transform.Find("img_right").gameObject.SetActive(true);
        }
        void EndReached(VideoPlayer _vp)
        {
            // finishMovie runs first and on every call, including skip. The handler is then
            // removed, so a later natural end does not call it a second time.
            if (finishMovie != null) finishMovie();
            
            if(_vp!=null)
            {
                vp.loopPointReached -= EndReached;
                if(_vp.isPlaying)
                {
                    vp.Stop();
                }
            }
            topSide.transform.parent.gameObject.SetActive(false);
        }

        private void AdapterMovieImage()
        {
            RectTransform rt = targetUI.GetComponent<RectTransform>();
            // Shifts the image right by the width of a 16:9 frame at its own height; for example,
            // a height of 1080 gives x = 1080 * 1920 / 1080 = 1920.
            rt.anchoredPosition = new Vector2((rt.rect.height * 1920 / 1080) , 0);

        }
        
        public void StopFunc()
        {
            // 播放停止，提前回调给业务层
            EndReached(vp);
        }

        public void PlayFunc()
        {
            vp.Play();
        }

        public Action finishMovie;


#region 点击展开或关闭skip btn

        public  void OpenSkipBtn()
        {
            // Each call flips the direction and restarts the timer at targetTime; only opening
            // activates the bar panel.
            needOpenSkip = !needOpenSkip;
            moveTime = targetTime;
            if (needOpenSkip) topSide.transform.parent.gameObject.SetActive(true);
        }

        private void Update()
        {
            if (moveTime > 0)
            {
                if (needOpenSkip)
                {
                    // While opening, the fraction moveTime / targetTime falls from 1 toward 0,
                    // moving the bars from ±128 to 0. Closing runs the reverse, from 0 to ±128.
                    // Halfway, at moveTime 0.125, either direction gives ±64.
                    topSide.anchoredPosition3D =  new Vector3(0, (moveTime / targetTime) * 128f, 0);
                    bottomSide.anchoredPosition3D = new Vector3(0, (moveTime / targetTime) * -128f, 0);
                }
                else
                {
                    topSide.anchoredPosition3D = new Vector3(0, (targetTime - moveTime) / targetTime * 128f, 0);
                    bottomSide.anchoredPosition3D = new Vector3(0, (targetTime - moveTime) / targetTime * -128f, 0);
                }
                moveTime -= Time.deltaTime;
            }
        }

#endregion
    }
}
