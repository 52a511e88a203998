/*
 * Starts the boot scene. It records the current scene, makes this transform the UI canvas,
 * preloads two fonts, reports a boot event and moves on. CheckUpdate goes straight to the login
 * scene, so the update path through ShowUpdateView runs only when it is called from elsewhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fish{
    public class SceneBoot : MonoBehaviour {
        public static string SCENE_BOOT = "boot";
        void Awake(){
            Global.currentScene = SCENE_BOOT;
        }

        // Start is called before the first frame update
        void Start(){
            UI.canvas = this.transform;
            //预加载最常用的两种字体
            Asset.Preload("fnt");
            Asset.Preload("fzcuyuan");
            //检查更新
            CheckUpdate();
            BI.Inst.ReportBi(120001);
        }

        private void CheckUpdate()
        {
            GotoLogin();
        }

        public void ShowUpdateView(bool isForce, string updateUrl){
            // Calls itself again at once, with no delay or limit, until both the manifest and the
            // two update bundles sync, then opens the update view with its settings.
            Res.SyncManifest((s)=>{
                if (s) {
                    Action<float> OnProgress = (p)=>{};
                    Res.SyncAssetBundle(OnProgress, (s1)=>{
                        if (s1) {
                            var updateView = Asset.LoadPrefab<UpdateView>(this.transform, "ui_update", "update_main");
                            updateView.isForce = isForce;
                            updateView.updateUrl = updateUrl;
                            updateView.boot = this;
                        }else{
                            ShowUpdateView(isForce, updateUrl);
                        }
                    }, "ui_update", "atlas_update");
                }else{
                    ShowUpdateView(isForce, updateUrl);
                }
            });
        }

		/// <summary>
		/// Waits half a second before rerunning CheckUpdate, which loads the login scene.
		/// </summary>
		IEnumerator ReloadLater(){
			yield return new WaitForSeconds(0.5f);
            CheckUpdate();
		}

        public void GotoUpdate()
        {
            StartCoroutine(ReloadLater());
        }

        public void GotoLogin(){
            Global.inst.StartGame();
            SceneLoading.LoadScene("login", "login");
        }
    }
}
