/*
 * Avatar picker that sends a head change built from the chosen id and destroys itself when a
 * user_chg_purl event arrives.
 */
using Fish;
using UnityEngine;

namespace Fish
{
    public class UserInfoHead : WindowBase
    {
        private void OnEnable()
        {
            EventCenter.Listen("user_chg_purl", OnUserChgPurl);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("user_chg_purl", OnUserChgPurl);
        }

        public void OnBtnHead(string head)
        {
            NetSender.ChangeHead(string.Format("https://avatars.example/u2d/avatar/{0}.png", head));
        }

        private void OnUserChgPurl(object[] arr)
        {
            Destroy(gameObject);
        }
    }
}
