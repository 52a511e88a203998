/*
 * Update prompt: the update button opens updateUrl, and the close button, hidden when isForce is
 * set, destroys the prompt and moves on to login through boot.
 */
using UnityEngine;

namespace Fish{
    // 版本更新提示: 去下载新版本; 非强制更新时可以跳过, 继续进入登录
    public class UpdateView : MonoBehaviour {
        public bool isForce;
        public string updateUrl;
        public SceneBoot boot;

        void Start(){
            Transform close = transform.Find("btnClose");
            // The close button is optional in the prefab, so a missing one is skipped.
            if (close != null) close.gameObject.SetActive(!isForce);
        }

        public void OnBtnUpdate(){
            Application.OpenURL(updateUrl);
        }

        public void OnBtnClose(){
            Destroy(gameObject);
            boot.GotoLogin();
        }
    }
}
