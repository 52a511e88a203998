/*
 * Shows one of three limit notices by turning exactly one of its three child objects on and the
 * other two off, and handles the notice's buttons. The later button destroys the notice and starts
 * a login through a newly loaded login UI, the now button opens the authentication popup instead,
 * and exit closes the network connection and reloads the login scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fish
{
    public class AuthLimit : MonoBehaviour
    {
        public GameObject gameLimit;
        public GameObject loginLimit;
        public GameObject rechargeLimit;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShowLoginLimit()
        {
            gameLimit.SetActive(false);
            loginLimit.SetActive(true);
            rechargeLimit.SetActive(false);
        }

        public void ShowGameLimit()
        {
            gameLimit.SetActive(true);
            loginLimit.SetActive(false);
            rechargeLimit.SetActive(false);
        }
        
        public void ShowRechargeLimit()
        {
            gameLimit.SetActive(false);
            loginLimit.SetActive(false);
            rechargeLimit.SetActive(true);
        }
        
        public void OnAuthLaterBtnClick()
        {
            // Destroy only takes effect at the end of the frame, so the lines after it in each
            // handler still run.
            Destroy(gameObject);
            Asset.LoadPrefab<LoginUI>(GameObject.Find("UIRoot").transform, "ui_login", "login").Login();
        }

        public void OnAuthNowBtnClick()
        {
            Destroy(gameObject);
            UIPopup.Load("ui_login", "authentication");
        }

        public void OnExitGameBtnClick()
        {
            NetMonitor.Inst.Close();
            SceneLoading.LoadScene("login");
        }
    }
}
