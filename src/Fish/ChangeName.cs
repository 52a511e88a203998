/*
 * Rename dialog. The input starts with the current name and copies each edit into nameStr.
 * OnBtnRandom builds a name from three random config parts, and OnBtnConfirm sends the name to the
 * server only if its weighted length is 14 or less. The "user_chg_name" event closes the window
 * when its return code is 0 and leaves it open otherwise. SetIsFree only chooses which cost tip is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Fish;

namespace Fish
{
    public class ChangeName : WindowBase
    {
        //编辑框
        public TMP_InputField userName;
        //提示文本
        public TextMeshProUGUI textTip;
        //输入的用户名
        private string nameStr;
        void Start()
        {
            userName.onValueChanged.AddListener(OnTextChanged);
            // The listener is attached first, so setting the text fires OnTextChanged and copies
            // the current name into nameStr.
            userName.text = Me.name;
        }
        private void OnEnable()
        {
            EventCenter.Listen("user_chg_name", OnUserChgName);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("user_chg_name", OnUserChgName);
        }

        void OnUserChgName(params object[] arr)
        {
            int iretCode = (int)arr[0];
            string name = (string)arr[1];
            int Ret = (int)arr[2];
            if (iretCode == 0)
            {
                CloseWindow();
                return;
            }
            else
            {
                return;
            }
        }
        #region （按钮回调自动绑定）
        //修改文本内容后调用
        private void OnTextChanged(string text)
        {
            nameStr = text;
        }

        public void SetIsFree(int isFree)
        {
            // Any positive value shows the free tip; zero or below shows the cost tip.
            if (isFree > 0)
            {
                this.textTip.text = Config.Str("string_xiugaimingzimianfei");
            }
            else
            {
                this.textTip.text = Config.Str("string_xiugaimingzixiaohao500");
            }
        }
        /// <summary>
        /// 计算名字长度，中文字符计为2，其他字符计为1
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public int GetNameLength(string text)
        {
            int length = 0;
            for (int i = 0; i < text.Length; i++)
            {
                // Each character is tested alone against the range U+4E00–U+9FBB. For example, two
                // characters in that range plus "ab" give 2+2+1+1 = 6.
                if (System.Text.RegularExpressions.Regex.IsMatch(text[i].ToString(), @"[\u4e00-\u9fbb]+"))
                {   //如果是中文计算得到的长度+2
                    length += 2;
                }
                else
                {
                    length += 1;
                }
            }
            return length;
        }
        //点击配置表的二级按钮触发的方法(这个是随机生成一个名字)
        public void OnBtnRandom()
        {
            string nameStr = "";
            System.Random random = new System.Random();
            // Random.Next excludes its upper bound, so rows 1–60, 1–7 and 1–100 are drawn.
            string hd1 = Config.GetUserName(random.Next(1, 61)).random1;
            string hd2 = Config.GetUserName(random.Next(1, 8)).random2;
            string hd3 = Config.GetUserName(random.Next(1, 101)).random3;
            // A second part of "0" is skipped, which gives a two-part name.
            if (hd2 == "0")
            {
                nameStr = hd1 + hd3;
            }
            else
            {
                nameStr = hd1 + hd2 + hd3;
            }
            this.nameStr = nameStr;
            userName.text = nameStr;
        }
        public void OnBtnConfirm()//确认修改名字
        {
            // The limit of 14 allows 7 characters in the weighted range, or 14 other characters.
            if (GetNameLength(this.nameStr) <= 14)
            {
                NetSender.UserSetName(this.nameStr);
            }
            else
            {
                MessageTip.Inst.Show(Config.Str("string_mingzizuiduoqigezi"), 2);
            }
        }
        #endregion
    }
}
