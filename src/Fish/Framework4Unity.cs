using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class Framework4Unity : MonoBehaviour
    {
        private static Framework4Unity instance;

        public static Framework4Unity Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject ret = new GameObject("Framework4Unity");
                    instance = ret.AddComponent<Framework4Unity>();
                    DontDestroyOnLoad(ret);
                    instance.Init();
                }
                return instance;
            }
        }

        private SDKInterface _sdkInterface ;
        public SDKInterface sdkInterface { get { return _sdkInterface; } }

        public void Init()
        {
#if UNITY_ANDROID 
            this._sdkInterface = new AndroidInterface();
#elif UNITY_IOS 
            this._sdkInterface = new IOSInterface();
#else
            this._sdkInterface = new WindowsInterface();
#endif
            this.sdkInterface.InitSdk();

            AIhelpService.Instance.RegisterInitializationCallback(this.transform.name);
        }

        public void OnAIHelpInitialized(string str)
        {
            StartCoroutine(SetElvaLanguage());
        }

        System.Collections.IEnumerator SetElvaLanguage()
        {
            yield return new WaitForSeconds(0.5f);
            AIhelpService.Instance.SetSDKLanguage("zh_CN");
        }

        /**
        * Android 调用的方法
        */
        public void OnJavaMessage(string msg)
        {
            JObject obj = JObject.Parse(msg);
            EventCenter.Trigger(obj.GetValue("cmd").Value<string>(), obj);
        }

        /**
         * IOS 调用的方法
         */
        public void OnOCMessage(string msg)
        {
            JObject obj = JObject.Parse(msg);
            EventCenter.Trigger(obj.GetValue("cmd").Value<string>(), obj);
        }

        public void OnIOSTipCallBack(string msg)
        {
            if (Me.verifyEvent == "")
            {
                EventCenter.Trigger("evt_oniostipcallback_" + msg);
                return;
            }
            EventCenter.Trigger(Me.verifyEvent + msg);
        }
    }
}
