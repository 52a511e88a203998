/*
 * Opens and closes the fast-racing rules panel through two button handlers; Start is empty.
 */
namespace Fish
{
    using UnityEngine;
    using UnityEngine.UI;

    public class FastRacing : MonoBehaviour
    {
        public Image bg;
        public GameObject rules;

        void Start()
        {
        }

        public void OnBtnDetail()
        {
            rules.SetActive(true);
        }
        public void OnBtnCloseRules()
        {
            rules.SetActive(false);
        }
    }
}
