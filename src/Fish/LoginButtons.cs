/*
 * Sets up and lays out up to three login buttons from the left, right and auto login types in
 * Global. Start only swaps the sprite of each button whose type is set. Visibility and placement
 * come later, when ShowLoginButtons compares the three types and picks one of five layouts.
 * HideLoginButtons turns all three buttons off.
 */
using Fish;
using UnityEngine;

namespace Fish
{
    public class LoginButtons : MonoBehaviour
    {
        public RectTransform leftLoginBtn;
        public RectTransform rightLoginBtn;
        public RectTransform autoLoginBtn;

        // Use this for initialization
        void Start()
        {
            // A null or empty type leaves the button with its scene sprite; Start runs once, so
            // later changes to Global do not update the sprites.
            if (Global.loginTypeLeft != null && Global.loginTypeLeft.Length > 0)
            {
                UpdateButtonSprite(leftLoginBtn, Global.loginTypeLeft);
            }

            if (Global.loginTypeRight != null && Global.loginTypeRight.Length > 0)
            {
                UpdateButtonSprite(rightLoginBtn, Global.loginTypeRight);
            }

            if (Global.loginTypeAuto != null && Global.loginTypeAuto.Length > 0)
            {
                UpdateButtonSprite(autoLoginBtn, Global.loginTypeAuto);
            }
        }
        
        // Update is called once per frame
        void Update()
        {

        }

        //修改按钮的图标
        private void UpdateButtonSprite(RectTransform btn, string loginType)
        {
            // Matching is exact and case-sensitive, and any type not listed gets the account
            // sprite; ysdk_guest and tyGuest share the tourist sprite.
            if (loginType.Equals("ysdk_wx"))
            {
                //微信
                btn.gameObject.GetComponent<UnityEngine.UI.Button>().image.sprite = Asset.LoadSprite("atlas_login", "login_btn_wechat1");
            }
            else if (loginType.Equals("ysdk_qq"))
            {
                //QQ
                btn.gameObject.GetComponent<UnityEngine.UI.Button>().image.sprite = Asset.LoadSprite("atlas_login", "login_btn_qq");
            }
            else if (loginType.Equals("tyGuest") || loginType.Equals("ysdk_guest"))
            {
                //游客
                btn.gameObject.GetComponent<UnityEngine.UI.Button>().image.sprite = Asset.LoadSprite("atlas_login", "login_btn_tourist");
            }
            else
            {
                //账号
                btn.gameObject.GetComponent<UnityEngine.UI.Button>().image.sprite = Asset.LoadSprite("atlas_login", "login_btn_account");
            }
         }

        /// <summary>
        /// 显示登陆按钮
        /// 因为品牌需求的存在，导致按钮最多的情况是4个（4个里面左右两个能配置两个登录方式，配置什么顺序就显示什么顺序；相同的不显示，比如左边配置ysdk_wx,右边不配置则会显示ysdk_wx和tyGuest）
        /// </summary>
        public void ShowLoginButtons()
        {
            //右按钮为空
            if (Global.loginTypeRight == null || Global.loginTypeRight.Length == 0)
            {
                //左右自动登陆都相同，左边显示一个按钮
                if (Global.loginTypeAuto == null || Global.loginTypeAuto.Length == 0 || Global.loginTypeAuto.Equals(Global.loginTypeLeft))
                {
                    // With right unset, an auto type that is empty or equal to the left type would
                    // repeat it, so only the left button shows. For example, left ysdk_wx with
                    // auto ysdk_wx gives ShowLeft, while auto tyGuest gives ShowLeftAuto.
                    ShowLeft();
                }
                else
                //左右自动登陆不相同，左边显示两个按钮
                {
                    ShowLeftAuto();
                }

                return;
            }

            //左按钮为空
            if (Global.loginTypeLeft == null || Global.loginTypeLeft.Length == 0)
            {
                //左右自动登陆都相同，右边显示一个按钮
                if (Global.loginTypeAuto == null || Global.loginTypeAuto.Length == 0 || Global.loginTypeAuto.Equals(Global.loginTypeRight))
                {
                    // Reached only when right is set and left is unset; this mirrors the branch
                    // above, using the right type.
                    ShowRight();
                }
                else
                //左右自动登陆不相同，右边显示两个按钮
                {
                    ShowRightAuto();
                }

                return;
            }

            //左右按钮都配置了自动登陆选项
            if (Global.loginTypeAuto != null && Global.loginTypeAuto.Length > 0)
            {
                //如果自动登陆选项，并不等于左右按钮选项，则显示三个按钮
                if (!Global.loginTypeAuto.Equals(Global.loginTypeLeft) && !Global.loginTypeAuto.Equals(Global.loginTypeRight))
                {
                    // Both sides are set and auto differs from each of them, so three distinct
                    // buttons appear; if auto matches either side or is empty, execution falls
                    // through to ShowLeftRight.
                    ShowLeftRightAuto();
                    return;
                }
            }

            //左右自动登陆都相同，显示左右两个按钮
            ShowLeftRight();
        }

        //显示左中右三个按钮
        private void ShowLeftRightAuto()
        {
            // Positions are world-space x values with chosen pivots: the left button's right edge
            // sits at -1.2, the right button is centered at 0, and the auto button's left edge
            // starts at 1.2.
            leftLoginBtn.gameObject.SetActive(true);
            rightLoginBtn.gameObject.SetActive(true);
            autoLoginBtn.gameObject.SetActive(true);
            leftLoginBtn.pivot = new Vector2(1, 0.5f);
            leftLoginBtn.position = new Vector3(-1.2f, leftLoginBtn.position.y, leftLoginBtn.position.z);
            rightLoginBtn.pivot = new Vector2(0.5f, 0.5f);
            rightLoginBtn.position = new Vector3(0f, rightLoginBtn.position.y, rightLoginBtn.position.z);
            autoLoginBtn.pivot = new Vector2(0, 0.5f);
            autoLoginBtn.position = new Vector3(1.2f, autoLoginBtn.position.y, autoLoginBtn.position.z);
        }


        //显示左按钮
        private void ShowLeft()
        {
            leftLoginBtn.gameObject.SetActive(true);
            rightLoginBtn.gameObject.SetActive(false);
            autoLoginBtn.gameObject.SetActive(false);
            // Setting pivot 0.5 and x 0 centers the button and undoes any edge pivot left by an
            // earlier three-button layout.
            leftLoginBtn.pivot = new Vector2(0.5f, 0.5f);
            leftLoginBtn.position = new Vector3(0f, leftLoginBtn.position.y, leftLoginBtn.position.z);
        }

        //显示右按钮
        private void ShowRight()
        {
            leftLoginBtn.gameObject.SetActive(false);
            rightLoginBtn.gameObject.SetActive(true);
            autoLoginBtn.gameObject.SetActive(false);
            rightLoginBtn.pivot = new Vector2(0.5f, 0.5f);
            rightLoginBtn.position = new Vector3(0f, rightLoginBtn.position.y, rightLoginBtn.position.z);
        }

        //显示左右按钮
        private void ShowLeftRight()
        {
            // No pivot or position is set here, so both buttons keep whatever placement they had
            // from the scene or from a previous layout call.
            leftLoginBtn.gameObject.SetActive(true);
            rightLoginBtn.gameObject.SetActive(true);
            autoLoginBtn.gameObject.SetActive(false);
        }

        //显示左自动按钮
        private void ShowLeftAuto()
        {
            leftLoginBtn.gameObject.SetActive(true);
            rightLoginBtn.gameObject.SetActive(false);
            autoLoginBtn.gameObject.SetActive(true);
            // Only the auto button moves, with its left edge at x 0.14; the left button keeps its
            // existing placement.
            autoLoginBtn.pivot = new Vector2(0, 0.5f);
            autoLoginBtn.position = new Vector3(0.14f, autoLoginBtn.position.y, autoLoginBtn.position.z);
        }

        //显示右自动按钮
        private void ShowRightAuto()
        {
            leftLoginBtn.gameObject.SetActive(false);
            rightLoginBtn.gameObject.SetActive(true);
            autoLoginBtn.gameObject.SetActive(true);
            // Putting the right button's right edge at -0.14 and the auto button's left edge at
            // 0.14 leaves a 0.28-unit gap centered on x 0.
            rightLoginBtn.pivot = new Vector2(1, 0.5f);
            rightLoginBtn.position = new Vector3(-0.14f, rightLoginBtn.position.y, rightLoginBtn.position.z);
            autoLoginBtn.pivot = new Vector2(0, 0.5f);
            autoLoginBtn.position = new Vector3(0.14f, autoLoginBtn.position.y, autoLoginBtn.position.z);
        }

        /// <summary>
        /// 隐藏登陆按钮
        /// </summary>
        public void HideLoginButtons()
        {
            leftLoginBtn.gameObject.SetActive(false);
            rightLoginBtn.gameObject.SetActive(false);
            autoLoginBtn.gameObject.SetActive(false);
        }
    }
}
