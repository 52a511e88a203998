/*
 * Holds login-type name strings as constants.
 */
namespace Fish
{
    // 登录方式名（Global.loginTypeAuto/Left/Right 的取值）
    public class LoginType
    {
        public const string SHANYAN = "shanyan";
    }
}
