/*
 * Holds the latest mail message and routes it to views through events according to its action.
 */
using UnityEngine;

namespace Fish
{
	public class Mail
	{
		public MsgMail mailData = null;

		public bool isShowMailView = false;

		/// <summary>
		/// inst is created at load, so this check only acts if inst has been set to null.
		/// </summary>
		public static Mail Inst
		{
			get
			{
				if (inst == null)
				{
					inst = new Mail();
				}
				return inst;
			}
		}

		public static Mail inst = new Mail();

		public void SetMailData(MsgMail msg)
		{
			this.mailData = msg;

			// Every action stores the message first, so GetMailInfo searches the latest list
			// received.
			string action = mailData.action;

			switch (action)
			{
				case "list":
				{
					// The flag is read from the shared instance rather than this. When the mail
					// view is shown the list is refreshed; otherwise the view is opened.
					if (inst.isShowMailView)
					{
						EventCenter.Trigger("mail_list", msg.readid);
					}
					else
					{
						EventCenter.Trigger("popup_mail_view");
					}
				}
				break;
				case "read":
				{
					EventCenter.Trigger("read_mail", msg.readid);
				}
				break;
				// del, and any action not listed here, only store the message.
				case "del":
				{

				}
				break;
			}
		}

		public MsgMail.Msgs GetMailInfo(int mailId)
		{
			// Returns null both before any mail message arrives and when no mail has the id.
			if (mailData == null)
			{
				return null;
			}
			for (int i = 0; i < mailData.msgs.Count; i++)
			{
				MsgMail.Msgs mailInfo = mailData.msgs[i];
				if (mailInfo.id == mailId)
				{
					return mailInfo;
				}
			}
			return null;
		}
	}
}
