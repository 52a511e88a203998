/*
 * Runs the mail window: a scrolling list of mail rows on the left, and the selected mail's text,
 * time, attachment rewards and buttons on the right, all drawn from Mail.inst.mailData. Choosing a
 * row raises click_mail_item, which stores curSelectMailId and sends ReadMailInfo. A read_mail
 * event redraws the right panel and marks that row open, and a mail_list event rebuilds both
 * sides. Deleting resets the id to 0, so the next redraw falls back to the first mail.
 * Mail.inst.isShowMailView stays true from Start until OnDisable.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Text.RegularExpressions;

namespace Fish
{
    public class MailView : WindowBase
    {
        public ScrollRect scrollRect;
        public GameObject no_email;
        public GameObject have_email;
        public TextMeshProUGUI mailNum;

        public Image mailTitle;
        public TextMeshProUGUI labWish;
        public TextMeshProUGUI mailText;
        public TextMeshProUGUI mailTime;
        public GameObject nodeAttach;
        public Button btnReceive;
        public Button btnDelOne;

        /// <summary>
        /// The five fixed reward slots. Start adds them to mailItems in this order, so
        /// InitRightPanel can index slots 0 to 4.
        /// </summary>
        public GameObject mailItem1;
        public GameObject mailItem2;
        public GameObject mailItem3;
        public GameObject mailItem4;
        public GameObject mailItem5;
        public List<GameObject> mailItems = new List<GameObject>();
        /// <summary>
        /// Id of the mail shown on the right; 0 means nothing is chosen yet, which makes
        /// InitScrollView select the first mail.
        /// </summary>
        int curSelectMailId;
        int typeId;
        void Start()
        {
            Mail.inst.isShowMailView = true;
            mailItems.Add(mailItem1);
            mailItems.Add(mailItem2);
            mailItems.Add(mailItem3);
            mailItems.Add(mailItem4);
            mailItems.Add(mailItem5);
            // With no mail, only the empty placeholder is shown and the list is not built.
            if (Mail.inst.mailData.msgs.Count <= 0)
            {
                no_email.gameObject.SetActive(true);
                have_email.gameObject.SetActive(false);
            }
            else
            {
                no_email.gameObject.SetActive(false);
                have_email.gameObject.SetActive(true);
                InitScrollView();
            }
        }

        /// <summary>
        /// Rebuilds the whole list each time, passing curSelectMailId so each new row styles
        /// itself.
        /// </summary>
        void InitScrollView()
        {
            // Walks the children from last to first while destroying them; Object.Destroy takes
            // effect at the end of the frame.
            for (int n = scrollRect.content.childCount - 1; n >= 0; n--)
            {
                UnityEngine.Object.Destroy(scrollRect.content.GetChild(n).gameObject);
            }

            //Left
            mailNum.text = Mail.inst.mailData.recvCnt  + "/" + Mail.inst.mailData.msgCnt;
            // Returning here also guards the msgs[0] read further down.
            if (Mail.inst.mailData.msgs.Count <= 0)
            {
                return;
            }

            for (int n = 0; n < Mail.inst.mailData.msgs.Count; n++)
            {
                Asset.LoadPrefab<MailItem>(scrollRect.content, "ui_lobby", "mail_item").SetItemData(Mail.inst.mailData.msgs[n],curSelectMailId);
            }

            // With nothing selected, broadcasting the first mail's id selects it as if its row had
            // been clicked. Every row restyles, and this window's own listener stores the id and
            // requests that mail.
            if (curSelectMailId == 0 && Mail.inst.mailData.msgs.Count>0)
            {
                EventCenter.Trigger("click_mail_item",Mail.inst.mailData.msgs[0].id);
            }

            // Scrolls to the top, normalized position (0, 1), when the first mail is the selected
            // one.
            if (Mail.inst.mailData.msgs[0].id == curSelectMailId)
            {
                scrollRect.normalizedPosition = new Vector2(0,1);
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("mail_list", OnEvtMailList);
            EventCenter.Listen("read_mail", OnEvtReadMail);
            EventCenter.Listen("click_mail_item", OnEvtBtnMailItem);
        }

        void OnDisable()
        {
            Mail.inst.isShowMailView = false;
            EventCenter.Ignore("mail_list", OnEvtMailList);
            EventCenter.Ignore("read_mail", OnEvtReadMail);
            EventCenter.Ignore("click_mail_item", OnEvtBtnMailItem);
        }

        public void OnBtnDeleteAll()
        {
            NetSender.DeleteAllMail();
        }

        public void OnBtnReceive()
        {
            NetSender.ReceiveAttach(curSelectMailId);
        }

        public void OnBtnDelete()
        {
            NetSender.DeleteMail(curSelectMailId, Mail.inst.mailData.typeid);
            curSelectMailId = 0; 
        }
        /// <summary>
        /// Stores the clicked mail's id and requests that mail; OnEvtReadMail redraws the panel for
        /// this id when read_mail arrives.
        /// </summary>
        void OnEvtBtnMailItem(object[] arr)
        {
            int index = (int)arr[0];
            curSelectMailId = index;
            NetSender.ReadMailInfo(curSelectMailId);
        }

        /// <summary>
        /// The right panel goes first because InitRightPanel may replace a missing curSelectMailId
        /// with the first mail's id. InitScrollView then highlights that row.
        /// </summary>
        void OnEvtMailList(object[] arr)
        {
            InitRightPanel();
            InitScrollView();
        }

        /// <summary>
        /// Only the selected row's icon switches to open, and the loop stops at the first match.
        /// </summary>
        void OnEvtReadMail(object[] arr)
        {
            InitRightPanel();
            for (int n = scrollRect.content.childCount - 1; n >= 0; n--)
            {
                // Relies on every child of the list content carrying a MailItem.
                MailItem item = scrollRect.content.GetChild(n).GetComponent<MailItem>();
                if (item.mailId == curSelectMailId)
                {
                    item.icon.sprite = Asset.LoadSprite("atlas_mail", "mail_icon_open");
                    break;
                }
            }
        }

        /// <summary>
        /// When Mail.inst.GetMailInfo finds nothing for the stored id, for example 0 after a
        /// delete, the first mail is shown and its id is adopted. The body text gets two full-width
        /// spaces as a first-line indent.
        /// </summary>
        public void InitRightPanel()
        {
            if (Mail.inst.mailData.msgs.Count <= 0)
            {
                no_email.gameObject.SetActive(true);
                have_email.gameObject.SetActive(false);
                return;
            }

            no_email.gameObject.SetActive(false);
            have_email.gameObject.SetActive(true);

            mailNum.text = Mail.inst.mailData.recvCnt  + "/" + Mail.inst.mailData.msgCnt;
            MsgMail.Msgs info = Mail.inst.GetMailInfo(curSelectMailId);
            if (info == null)
            {
                info = Mail.inst.mailData.msgs[0];
                curSelectMailId = info.id;
            }
            //邮件内容
            mailText.text = "　　" + TranslateMail(info.text);
            mailTime.text = info.time;
            // Any attachment entry turns on the reward area. All five slots are hidden first, so
            // slots filled for the previously shown mail do not stay visible.
            if (info.attachment.Count > 0)
            {
                nodeAttach.gameObject.SetActive(true);

                //右下角附件奖励
                mailItems[0].gameObject.SetActive(false);
                mailItems[1].gameObject.SetActive(false);
                mailItems[2].gameObject.SetActive(false);
                mailItems[3].gameObject.SetActive(false);
                mailItems[4].gameObject.SetActive(false);
                // Rewards are read from the entry keyed "attachment", so that key must be present.
                // At most five assets are shown: with 7 assets, Math.Min gives 5 and the last two
                // are skipped.
                MsgMail.Msgs.Attachment att = info.attachment["attachment"];
                int num = Math.Min(att.assets.Count, 5);
                for (int i = 0; i < num; i++)
                {
                    string itemId = att.assets[i].itemId;
                    long count = att.assets[i].count;
                    long _count = count;
                    mailItems[i].gameObject.SetActive(true);
                    Image icon = mailItems[i].transform.Find("icon").GetComponent<Image>();
                    // Chip and diamond ids use fixed icons. Any other id is split at the colon,
                    // and its numeric part minus 10000 is the config item key, so a second part of
                    // 10023 loads item 23. int.Parse throws if that part is not a number.
                    if (itemId == "user:chip")
                    {
                        icon.sprite = Asset.LoadSprite("atlas_icon", "icon_gold4");
                    }
                    else if (itemId == "user:diamond")
                    {
                        icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
                    }
                    else
                    {
                        Config.Item item = Config.GetItem(int.Parse(itemId.Split(':')[1]) - 10000);
                        icon.sprite = Asset.LoadSprite("atlas_icon", item.icon);
                    }

                    Text labReceive = mailItems[i].transform.Find("Text").GetComponent<Text>();
                    Text labCount = mailItems[i].transform.Find("num").GetComponent<Text>();
                    // Counts under 1,000,000 print as plain digits, so 999999 stays "999999"; from
                    // 1,000,000 up, Utils.AbbrWan formats the value.
                    if (_count < 1000000)
                    {
                        labCount.text = count.ToString();
                    }
                    else
                    {
                        labCount.text = Utils.AbbrWan(_count);
                    }
                    // Once the attachments are claimed, each slot shows its Text label instead of
                    // the count.
                    labReceive.gameObject.SetActive(info.isReceived > 0);
                    labCount.gameObject.SetActive(info.isReceived <= 0);
                }
                // With attachments, Receive shows until they are claimed and the delete-one button
                // shows after. Without any, only delete-one is shown, and only once the mail has
                // been read.
                btnReceive.gameObject.SetActive(info.isReceived <= 0);
                btnDelOne.gameObject.SetActive(info.isReceived > 0);
            }
            else
            {
                btnReceive.gameObject.SetActive(false);
                nodeAttach.gameObject.SetActive(false);
                btnDelOne.gameObject.SetActive(info.isRead > 0);
            }
        }

        /// <summary>
        /// Turns a mail text into the player's language. The patterns are tried in order and the
        /// first match wins. Its captures fill a Config.Str template whose key is the same sentence
        /// with {0}, {1} and {2} in place of the captures. Text that matches no pattern is itself
        /// looked up with Config.Str.
        /// </summary>
        public string TranslateMail(string str)
        {
            /*            显示昨日狩猎大赛排名
            恭喜您在昨日狩猎大白鲨活动中，伤害爆炸，获得了第3名，奖励5个激光100w，请尽快领取！|伤害榜（包括代币券数量，聊天广播，获得金币数）|
            */
            string pattern1 = @"恭喜您在昨日狩猎大白鲨活动中，伤害爆炸，获得了第(\d+)名，奖励(\d+)个激光(\d+)，请尽快领取！";
            /*            显示英雄榜排名
            狩猎大白鲨活动圆满结束，恭喜您获得了英雄榜第3名，奖励5个激光100w，请尽快领取！|英雄榜（包括代币券数量，聊天广播，获得金币数）|
            */
            string pattern2 = @"狩猎大白鲨活动圆满结束，恭喜您获得了英雄榜第(\d+)名，奖励(\d+)个激光(\d+)，请尽快领取！";
            /*            购买月会员奖励
            购买月会员，获得30天会员卡,1000个金币|购买月会员 0.99美金|
            */

            string pattern3 = @"购买月会员，获得(\d+)天会员卡,(\d+)个金币";
            /*            购买大礼包
            购买0.99美元优惠大礼包，获得16颗钻石,4个锁定,500个金币|大礼包0.99美金|
            */
            string pattern4 = @"购买0.99美元优惠大礼包，获得(\d+)颗钻石,(\d+)个锁定,(\d+)个金币";
            /*            购买点券获得道具
            购买60点券，获得60张点券|2钻|
            */
            string pattern5 = @"购买(\d+)点券，获得(\d+)张点券";
            /*            购买翅膀
            您购买了有效期7天的魔王翅膀，已激活该翅膀技能，有效期结束后，翅膀技能将失效。
            翅膀名称作为多语言键再次翻译
            */
            string pattern6 = @"您购买了有效期(\d+)天的(.*)，已激活该翅膀技能，有效期结束后，翅膀技能将失效。";
            /*            超值大转盘
            购买0.99美元超值大转盘，获得...3金币
            */
            string pattern7 = @"购买(.*)美元超值大转盘，获得(\d+)金币";

            //财神敲门
            string pattern8 = @"财神来敲门！(.*)捕获金猪后抽中奖池大奖，瓜分了奖池(\d+)金币";
            /*
鸿运当头
----【恭喜您在鸿运当头活动中排名1，奖励月会员卡及一次转盘，请注意查收，祝您游戏愉快！】|活动排行 鸿运|
*/
            string pattern9 = @"【恭喜您在鸿运当头活动中排名(\d+)，奖励(.*)，请注意查收，祝您游戏愉快！】";
            /*
购买月会员，获得1000个金币,30天会员卡
*/
            string pattern10 = @"购买月会员，获得(\d+)个金币,(\d+)天会员卡";
            // Each branch uses only the first match, and every capture group is passed on as a
            // string without parsing.
            Regex r1 = new Regex(pattern1);
            Regex r2 = new Regex(pattern2);
            Regex r3 = new Regex(pattern3);
            Regex r4 = new Regex(pattern4);
            Regex r5 = new Regex(pattern5);
            Regex r6 = new Regex(pattern6);
            Regex r7 = new Regex(pattern7);
            Regex r8 = new Regex(pattern8);
            Regex r9 = new Regex(pattern9);
            Regex r10 = new Regex(pattern10);

            MatchCollection matches = r1.Matches(str);
            if (matches.Count != 0)
            {
                str = string.Format(Config.Str("恭喜您在昨日狩猎大白鲨活动中，伤害爆炸，获得了第{0}名，奖励{1}个激光{2}，请尽快领取！"), matches[0].Groups[1].ToString(), matches[0].Groups[2].ToString(), matches[0].Groups[3].ToString());
                return str;
            }
            matches = r2.Matches(str);
            if (matches.Count != 0)
            {
                str = string.Format(Config.Str("狩猎大白鲨活动圆满结束，恭喜您获得了英雄榜第{0}名，奖励{1}个激光{2}，请尽快领取！"), matches[0].Groups[1].ToString(), matches[0].Groups[2].ToString(), matches[0].Groups[3].ToString());
                return str;
            }
            matches = r3.Matches(str);
            if (matches.Count != 0)
            {
                str = string.Format(Config.Str("购买月会员，获得{0}天会员卡,{1}个金币"), matches[0].Groups[1].ToString(), matches[0].Groups[2].ToString());
                return str;
            }
            matches = r4.Matches(str);
            if (matches.Count != 0)
            {
                str = string.Format(Config.Str("购买0.99美元优惠大礼包，获得{0}颗钻石,{1}个锁定,{2}个金币"), matches[0].Groups[1].ToString(), matches[0].Groups[2].ToString(), matches[0].Groups[3].ToString());
                return str;
            }
            matches = r5.Matches(str);
            if (matches.Count != 0)
            {
                str = string.Format(Config.Str("购买{0}点券，获得{1}张点券"), matches[0].Groups[1].ToString(), matches[0].Groups[2].ToString());
                return str;
            }
            matches = r6.Matches(str);
            if (matches.Count != 0)
            {
                Debug.Log("matches " + matches[0].Groups[2].ToString());
                // The captured name is itself a Config.Str key, so it is translated before being
                // placed in the template.
                str = string.Format(Config.Str("您购买了有效期{0}天的{1}，已激活该翅膀技能，有效期结束后，翅膀技能将失效。"), matches[0].Groups[1].ToString(), Config.Str(matches[0].Groups[2].ToString()));
                return str;
            }
            matches = r7.Matches(str);
            if (matches.Count != 0)
            {
                str = string.Format(Config.Str("购买{0}美元超值大转盘，获得{1}金币"), matches[0].Groups[1].ToString(), matches[0].Groups[2].ToString());
                return str;
            }
            matches = r8.Matches(str);
            if (matches.Count != 0)
            {
                str = string.Format(Config.Str("财神来敲门！{0}捕获金猪后抽中奖池大奖，瓜分了奖池{1}金币"), matches[0].Groups[1].ToString(), matches[0].Groups[2].ToString());
                return str;
            }
            matches = r9.Matches(str);
            if (matches.Count != 0)
            {
                Debug.Log("matches " + matches[0].Groups[2].ToString());
                // As in the pattern6 branch, the captured reward text is looked up with Config.Str
                // before formatting.
                str = string.Format(Config.Str("【恭喜您在鸿运当头活动中排名{0}，奖励{1}，请注意查收，祝您游戏愉快！】"), matches[0].Groups[1].ToString(), Config.Str(matches[0].Groups[2].ToString()));
                return str;
            }

            matches = r10.Matches(str);
            if (matches.Count != 0)
            {
                Debug.Log("matches " + matches[0].Groups[2].ToString());
                // The second capture, digits only, is also passed through Config.Str here.
                str = string.Format(Config.Str("购买月会员，获得{0}个金币,{1}天会员卡"), matches[0].Groups[1].ToString(), Config.Str(matches[0].Groups[2].ToString()));
                return str;
            }
            // Fallback: the whole text serves as its own translation key.
            return Config.Str(str);

        }
    }
}
