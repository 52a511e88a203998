/*
 * Holds real-name certification and phone-binding state. Two setters copy values from
 * certification data, and SetGameData reads switches from the gameId 9999 payload, where a value
 * of 1 means true.
 */
namespace Fish
{
    public class Certificate
    {
        public static Certificate inst = new Certificate();

        public bool isBindPhone;
        public bool isShowLobbyFirst;
        // 实名认证通知的截至时间
        public static int leftTime = 20200819;
        public static int bindNumberleftTime = 0;
        public bool isCertification = true;
        public bool isLoginCertification = true;
        public int loginLimitCode;
        public bool isNeedBindNumber;
        public static bool login_auth_tip = false;
        public static bool recharge_auth_tip = false;
        public static bool game_adult = false;
        public static bool new_certification = false;

        /// <summary>
        /// leftTime is static, so it is shared across all instances.
        /// </summary>
        public void SetCertificationData(int remainTime, bool isVerified, int loginCode)
        {
            leftTime = remainTime;
            isCertification = isVerified;
            loginLimitCode = loginCode;
        }

        /// <summary>
        /// Unlike SetCertificationData, this also sets the login flag and resets the bind-number
        /// time to 0.
        /// </summary>
        public void SetLoginCertificationData(int remainTime, bool isVerified, int loginCode)
        {
            leftTime = remainTime;
            isLoginCertification = isVerified;
            isCertification = isVerified;
            loginLimitCode = loginCode;
            bindNumberleftTime = 0;
        }

        public void SetGameData(MsgGameData gd)
        {
            if (gd.gameId == 9999) // 特殊接口的处理-新版游戏模型
            {
                isNeedBindNumber = (gd.gdata.openUserUpgrade == 1);
                login_auth_tip = (gd.gdata.login_auth_tip == 1);
                recharge_auth_tip = (gd.gdata.recharge_auth_tip == 1);
                game_adult = (gd.gdata.game_adult == 1);
                new_certification = (gd.gdata.new_certification == 1);

            }
        }
        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Release()
        {

        }

    }

}
