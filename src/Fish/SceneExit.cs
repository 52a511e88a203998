/*
 * Quits the application when the SDK raises either exit-click event. On the back or Escape key it
 * passes Global.exitSdk to the SDK's exit call, but only when that value is non-empty.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.EventSystems;


namespace Fish{
    public class SceneExit : MonoBehaviour {
        void Start(){}

        /// <summary>
        /// Listening only while enabled, and ignoring again in OnDisable, keeps the handler from
        /// firing for a disabled or destroyed object.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("user_click_exit_in_sdk", OnUserClickExitInSDK);
            EventCenter.Listen("user_click_talnotia_exit_in_sdk", OnUserClickExitInSDK);            
        }

        void OnDisable()
        {
            EventCenter.Ignore("user_click_exit_in_sdk", OnUserClickExitInSDK);
            EventCenter.Ignore("user_click_talnotia_exit_in_sdk", OnUserClickExitInSDK);
        }

        public void OnUserClickExitInSDK(object[] parms)
        {
            Application.Quit();
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))//user press back key
            {
                if(Global.exitSdk != null && Global.exitSdk.Length > 0){
                    Framework4Unity.Instance.sdkInterface.sdkExit(Global.exitSdk);
                }
            }
        }
    }
}
