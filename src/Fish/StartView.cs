/*
 * When Global.disableCSButton is set, Start hides the object named btnCustomer. Each OnEnable
 * shows otherBtn only when Global.userList holds more than one account.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;


namespace Fish {
    public class StartView : MonoBehaviour {
        public GameObject otherBtn;

        // Use this for initialization
        void Start() {
            if (Global.disableCSButton) {
                GameObject obj = GameObject.Find("btnCustomer");
                if (obj != null) {
                    obj.SetActive(false);
                }
            }
        }
        
        private void OnEnable()
        {
            otherBtn.SetActive(Global.userList!= null && Global.userList.Count > 1);
        }
        
        // Update is called once per frame
        void Update() {
        }
    }
}
