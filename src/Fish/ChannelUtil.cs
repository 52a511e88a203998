/*
 * Sends a channel attribution BI event at most once per device and client id, using a PlayerPrefs
 * flag keyed by Global.clientId.
 */
using UnityEngine;

namespace Fish
{
    // 渠道归因上报: 每台设备每个渠道只在第一次进大厅时上报一次
    public class ChannelUtil
    {
        public static ChannelUtil Instance = new ChannelUtil();

        public void BeginReport()
        {
            string key = "channel_report_" + Global.clientId;
            if (PlayerPrefs.GetInt(key, 0) == 1)
                return;
            // The flag is written before the report goes out, so later calls return early whatever
            // happens to this report.
            PlayerPrefs.SetInt(key, 1);
            BI.Inst.ReportBi(BIEvents.AF_REPORT, "channel", Global.clientId, "platform", Global.platform);
        }
    }
}
