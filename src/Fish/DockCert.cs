/*
 * Shows the certification dock button with one of two prefabs. The real-name button shows while
 * the player is uncertified and time remains. The phone-binding button shows once certified, if no
 * mobile is stored, binding is needed and not done, and binding time remains. While a game is
 * being played it sits in the LeftNext slot, otherwise in Left. Reward events switch or remove the
 * button.
 */
using UnityEngine;

namespace Fish
{
    public class DockCert : Dock
    {
        public DockCert() : base("ui_certification", "btnCertification", Dock.Position.Left, 1, false)
        {
        }

        void Start()
        {
            EventCenter.Listen("certification_reward", OnEvtCertificationReward);
            EventCenter.Listen("bind_phone_reward", OnEvtBindPhoneReward);

            if (Game.playing)
            {
                this.pos = Dock.Position.LeftNext;
            }
            else
            {
                this.pos = Dock.Position.Left;
            }
            

            // Real-name takes priority, and the early return stops the phone-binding check from
            // replacing the prefab.
            if (!Certificate.inst.isCertification && Certificate.leftTime > 0)
            {
                prefabName = "btnCertification";
                Show();
                return;
            }
            if(Me.mobile <= 0 && Certificate.inst.isNeedBindNumber && !Certificate.inst.isBindPhone && Certificate.bindNumberleftTime > 0)
            {
                // 显示绑定手机
                prefabName = "btnCertificationNumber";
                Show();
            }
        }

        void OnDestroy()
        {
            EventCenter.Ignore("certification_reward", OnEvtCertificationReward);
            EventCenter.Ignore("bind_phone_reward", OnEvtBindPhoneReward);
        }

        public void OnEvtCertificationReward(params object[] arr)
        {
            if (Certificate.inst.isCertification)
            {
                // Hiding first destroys the old real-name instance, so a later Show loads the
                // phone-binding prefab set below.
                Hide();
            }
            // Unlike Start, this does not check bindNumberleftTime, so the binding button can
            // appear with no time left.
            if(Me.mobile <= 0 && (!Certificate.inst.isBindPhone && Certificate.inst.isNeedBindNumber))
            {
                // 显示绑定手机
                prefabName = "btnCertificationNumber";
                Show();
            }else{
                Hide();
            }
        }

        public void OnEvtBindPhoneReward(params object[] arr)
        {
            if (Certificate.inst.isCertification)
            {
                Hide();
            }
        }
    }
}
