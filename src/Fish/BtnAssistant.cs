/*
 * Shows the text in Me.communicate in a message box when the assistant button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class BtnAssistant : MonoBehaviour
    {
      public Button btnCharge;
        public Animator animator;
        public void OnBtnAssistant()
        {
            MessageBox.Inst.Show(Me.communicate);
        }
    }
}
