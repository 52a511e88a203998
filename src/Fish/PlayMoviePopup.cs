using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

namespace Fish
{
	public class PlayMoviePopup : MonoBehaviour
	{
		[Header("只修改videoName，调用playfunc即可")]
		public string videoName = "intro.mp4";
		private string backupUrl = "https://cdn.example/u3d/video/20210123-intro.mp4";

		public VideoPlayer vp;
		public RawImage targetUI;
		public Button btn_skip;
		public Action finishMovie;

		public bool needWaitTime = false;
		private bool tempNeed = true;
		private bool tempEnd = true;
		public float waitTime = 0.3f;


		void Awake()
		{
			vp.source = VideoSource.Url;
#if UNITY_EDITOR
			vp.url = "file://" + System.IO.Path.Combine(Application.streamingAssetsPath, videoName);
#else
			// local persistence folder -> local assets folder -> remote asset backup url
			if (File.Exists(System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, videoName)))
			{
				vp.url = System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, videoName);
			}
			else if (File.Exists(System.IO.Path.Combine(Application.streamingAssetsPath, videoName)))
			{
				vp.url = System.IO.Path.Combine(Application.streamingAssetsPath, videoName);
			}
			else
			{
				vp.url = backupUrl + "?t=" + DateTime.Now.ToString("yyyyMMddHHmm");
			}
#endif
			vp.loopPointReached += EndReached;
			vp.skipOnDrop = true; //set frame skip if the video player is lagging behind
			RenderTexture tempRt = new RenderTexture(1920, 1080, 0);
			targetUI.texture = tempRt;
			vp.targetTexture = tempRt;
			targetUI.gameObject.SetActive(true);
			targetUI.enabled = false;

			if(btn_skip != null)
				btn_skip.onClick.AddListener(StopFunc);

			vp.started += StartD;
		}

		private void StartD(UnityEngine.Video.VideoPlayer _vp)
		{
			if (LobbyUI.hasPrepareVideo)
			{
				targetUI.enabled = true;
				transform.Find("anchor/side/img_bg/img_loading").gameObject.SetActive(false);
				Audio.PauseMusic();

				if (needWaitTime && tempNeed)
				{
					vp.Pause();
					this.gameObject.RunAction(GAction.Sequence(
						GAction.DelayTime(waitTime),
						GAction.CallFunc(()=>{
							tempNeed = false;
							_vp.Play();
						}) )
					);
				}
			}
			else
			{
				vp.Stop();
			}
		}

		private void EndReached(UnityEngine.Video.VideoPlayer _vp)
		{
			Audio.ContinueMusic();
			if (needWaitTime && tempEnd)
			{
				tempEnd = false;
				this.gameObject.RunAction(GAction.Sequence(
					GAction.DelayTime(0.3f),
					GAction.CallFunc(()=>{
						finishMovie?.Invoke();
					}) )
				);
			}
			else
			{
				finishMovie?.Invoke();
			}
			if(_vp != null){
				vp.loopPointReached -= EndReached;
				if(_vp.isPlaying)
					vp.Stop(); //停止播放
			}
		}

		public void StopFunc()
		{
			EndReached(vp);
		}

		public void PlayFunc()
		{
			vp.Play();
			if (LobbyUI.hasPrepareVideo)
			{
				transform.Find("anchor/side/topUI/btn_skip").gameObject.SetActive(true);	
			}
		}

	}
}
