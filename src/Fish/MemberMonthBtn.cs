/*
 * Button handler that opens the "member" popup of "ui_shop" through UIPopup.Load.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class MemberMonthBtn : MonoBehaviour
    {
        public void OnBtnMemberMonth()
        {
            UIPopup.Load("ui_shop", "member");
        }
    }
}
