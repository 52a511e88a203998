/*
 * Shows one row of the mail list and keeps its highlight in step with the other rows. SetItemData
 * fills the row from one mail record and styles it as selected or not. A click broadcasts the
 * row's mailId on click_mail_item, and every enabled row hears that event and restyles itself:
 * yellow if the id is its own, blue otherwise. The row's subscription lasts from OnEnable to
 * OnDisable.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class MailItem : MonoBehaviour
    {
        public Button btnItem;
        public Image attachment;
        public Image icon;
        public Text labMailName;
        public TextMeshProUGUI labMailTime;
        /// <summary>
        /// Id of the shown mail; it is compared with the selected id both in SetItemData and in the
        /// click broadcast.
        /// </summary>
        public int mailId;

        void OnEnable()
        {
            EventCenter.Listen("click_mail_item", OnEvtBtnMailItem);
        }
        void OnDisable()
        {
            EventCenter.Ignore("click_mail_item", OnEvtBtnMailItem);
        }

        /// <summary>
        /// A null record leaves the row untouched. Read state chooses the open or closed icon, but
        /// a selected row always shows the open icon.
        /// </summary>
        public void SetItemData(MsgMail.Msgs info,int selectedId)
        {
            if (info == null)
            {
                return;
            }
            mailId = info.id;
            if (info.time != null)
            {
                // Drops the last three characters of the time text, so a 19-character string keeps
                // its first 16. The text must be at least three characters long, or Substring
                // throws.
                labMailTime.text = info.time.Substring(0, info.time.Length - 3);
            }

            //Attachment (已经领取附件)
            if (info.isReceived == 1)
            {
                attachment.gameObject.SetActive(false);
            }
            else
            {
                // An unclaimed mail shows the attachment marker only when it has at least one
                // attachment entry.
                attachment.gameObject.SetActive(info.attachment.Count > 0);
            }

            //Icon (状态图标显示)
            if (info.isRead == 1)
            {
                icon.sprite = Asset.LoadSprite("atlas_mail", "mail_icon_open");
            }
            else
            {
                icon.sprite = Asset.LoadSprite("atlas_mail", "mail_icon_close");
            }

            if (info.from == "System")
            {
                labMailName.text = Config.Str("string_xitong");
            }
            else
            {
                labMailName.text = Config.Str("string_wanjia");
            }

            if (selectedId == mailId)
            {
                icon.sprite = Asset.LoadSprite("atlas_mail", "mail_icon_open");
                labMailName.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
                btnItem.image.sprite = Asset.LoadSprite("atlas_common", "common_tab_btn_yellow");
                btnItem.image.SetNativeSize();
                // Each channel is divided by 255f, which forces float division: 206 / 255f is
                // about 0.81, while integer 206 / 255 would give 0.
                labMailTime.color = new Color(206 / 255f, 78 / 255f, 34 / 255f, 255 / 255f);
            }
            else
            {
                labMailName.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
                btnItem.image.sprite = Asset.LoadSprite("atlas_common", "common_tab_btn_blue");
                btnItem.image.SetNativeSize();
                labMailTime.color = new Color(33f / 255f, 82 / 255f, 180 / 255f, 255 / 255f);
            }
        }

        public void OnBtnItem()
        {
            EventCenter.Trigger("click_mail_item",mailId);
        }

        /// <summary>
        /// The event's first argument must be a boxed int, or the cast throws. Rows that lose the
        /// selection keep their current icon, so a mail opened earlier still shows as open.
        /// </summary>
        void OnEvtBtnMailItem(object[] arr)
        {
            int id = (int)arr[0];
            if (mailId == id)
            {
                labMailName.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
                btnItem.image.sprite = Asset.LoadSprite("atlas_common", "common_tab_btn_yellow");
                btnItem.image.SetNativeSize();
                labMailTime.color = new Color(206 / 255f, 78 / 255f, 34 / 255f, 255 / 255f);
                icon.sprite = Asset.LoadSprite("atlas_mail", "mail_icon_open");
            }
            else
            {
                labMailName.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
                btnItem.image.sprite = Asset.LoadSprite("atlas_common", "common_tab_btn_blue");
                btnItem.image.SetNativeSize();
                labMailTime.color = new Color(33f / 255f, 82 / 255f, 180 / 255f, 255 / 255f);
            }
        }

        /// <summary>
        /// Applies the selected style directly, without raising the event, so the other rows are
        /// not restyled.
        /// </summary>
        public void ShowSelected()
        {
            labMailName.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            btnItem.image.sprite = Asset.LoadSprite("atlas_common", "common_tab_btn_yellow");
            btnItem.image.SetNativeSize();
            labMailTime.color = new Color(206 / 255f, 78 / 255f, 34 / 255f, 255 / 255f);
            icon.sprite = Asset.LoadSprite("atlas_mail", "mail_icon_open");
        }
    }
}
