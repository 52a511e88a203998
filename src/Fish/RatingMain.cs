/*
 * Runs the rating prompt. RatingMain reports the open and sends a five-star praise message of type
 * 1, or opens RatingSuggest. RatingSuggest sends type 2 with the chosen toggle indices and a
 * suggestion of at most 50 characters.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    using System;
    using System.Collections.Generic;

    public class RatingMain : WindowBase
    {
        void Start()
        {
            // Reports the current source, then resets it to GameSetting, so later opens report
            // GameSetting unless a caller sets the source again.
            BI.Inst.ReportBi(120101, "proj_source", Rating.source);
            Rating.source = Rating.Source.GameSetting;
        }

        public void OnBtnRating()
        {
            Framework4Unity.Instance.sdkInterface.RatePraise();
            NetSender.SendFishMsg("game", "five_star_praise", "type", 1);
            BI.Inst.ReportBi(120102);
            this.CloseWindow();
        }

        public void OnBtnSuggest()
        {
            UIPopup.Load("ui_rating", "rating_suggest");
            BI.Inst.ReportBi(120103);
            this.CloseWindow();
        }
    }
}

namespace Fish
{
    using Newtonsoft.Json.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    using System;
    using System.Collections.Generic;

    public class RatingSuggest : WindowBase
    {
        //设置需要判断开关的按钮数组
        public Toggle[] toggles;
        public TMP_InputField suggest;
        public TextMeshProUGUI count;

        void Start()
        {
            suggest.onValueChanged.AddListener(OnInput);
        }

        private void OnInput(string content)
        {
            // Longer input is cut back to its first 50 characters, and the counter always shows
            // the kept length, such as 12/50.
            if (content.Length > 50)
            {
                suggest.text = content.Substring(0, 50);
            }

            count.text = String.Format("{0}/50", suggest.text.Length);
        }

        public void OnBtnSubmit()
        {
            // Collects the positions of switched-on toggles, so with toggles 0 and 2 on, index is
            // sent as [0, 2].
            List<int> trueIndex = new List<int>();
            for (int i = 0, len = toggles.Length; i < len; i++)
            {
                if (toggles[i].isOn)
                {
                    trueIndex.Add(i);
                }
            }

            Rating.showMessageBox = true;

            NetSender.JObjectWrapper objWrapper = NetSender.WrapFishMsg("game", "five_star_praise");
            objWrapper.SetParam("type", 2);
            objWrapper.SetParam("index", trueIndex.ToArray());
            objWrapper.SetParam("suggestion", suggest.text);

            NetCenter.Send(objWrapper.jobj);
            this.CloseWindow();
        }
    }
}
