/*
 * A single popup prefab holding four limit panels. Each Show method turns on one panel and sets
 * its close button from a Certificate flag. The buttons either destroy the popup, send the player
 * to the login scene, or raise certification events that CertificationView handles. None of the
 * Show methods turns on gameLimit.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Fish
{
    public class CertificationTip : WindowBase
    {
        public GameObject gameLimit;
        public GameObject loginLimit;
        public GameObject rechargeLimit;
        public GameObject adultLimit;

        public GameObject btnClose1;
        public GameObject btnClose2;
        public GameObject btnClose3;
        public GameObject btnClose4;

        public void ShowLoginLimit()
        {
            // The close button appears only when Certificate.login_auth_tip allows it.
            this.btnClose2.SetActive(Certificate.login_auth_tip);
            gameLimit.SetActive(false);
            loginLimit.SetActive(true);
            rechargeLimit.SetActive(false);
            adultLimit.SetActive(false);
        }

        public void ShowRechargeLimit()
        {
            this.btnClose3.SetActive(Certificate.recharge_auth_tip);
            gameLimit.SetActive(false);
            loginLimit.SetActive(false);
            rechargeLimit.SetActive(true);
            adultLimit.SetActive(false);
        }

        public void ShowAdultLimit()
        {
            this.btnClose4.SetActive(Certificate.game_adult);
            // The adult limit also removes the back-key handler, so this popup can only be left
            // through its own buttons.
            BackKey.DelBackKey(CloseWindow);
            gameLimit.SetActive(false);
            loginLimit.SetActive(false);
            rechargeLimit.SetActive(false);
            adultLimit.SetActive(true);
        }

        public void OnAuthLaterBtnClick()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Closes the popup, loads the login scene and closes the network monitor, which ends the
        /// session.
        /// </summary>
        public void OnCloseBtn()
        {
            CloseWindow();
            SceneLoading.LoadScene("login");
            NetMonitor.Inst.Close();
        }

        /// <summary>
        /// Destroys the popup before opening the form, so the form (type 0, step1) is not covered
        /// by it.
        /// </summary>
        public void OnAuthNowBtnClick()
        {
            Destroy(gameObject);
            EventCenter.Trigger("certification_open", 0);
        }

        public void OnBackAuthBtnClick()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Besides destroying itself, this closes any open certification form through
        /// CertificationView.
        /// </summary>
        public void OnExitGameBtnClick()
        {
            Destroy(gameObject);
            EventCenter.Trigger("certification_close");
        }

        // 做个弹出动画
        private void OnShowAction(GameObject obj)
        {
            obj.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

            obj.RunAction(GAction.Sequence(
                GAction.ScaleTo(8 / 60f, 1.1f, 1.1f, 1f).Ease(EaseType.QuadOut),
                GAction.ScaleTo(10 / 60f, 1f, 1f, 1f).Ease(EaseType.QuadIn)
            ));
        }

        public void OnBtnClose1()
        {            
            Destroy(this.gameObject);
        }

        public void OnBtnClose2()
        {
            Destroy(this.gameObject);
        }

        public void OnBtnClose3()
        {
            Destroy(this.gameObject);
        }

        public void OnBtnClose4()
        {
           Destroy(this.gameObject);
        }
    }
}
