/*
 * Shows one past arena period in a ranking list: its date span, name and score.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class ArenaRankingCell:MonoBehaviour
    {
        public TextMeshProUGUI textScore;
        public TextMeshProUGUI cellName;
        public TextMeshProUGUI textDate;
        public Text  textNum;
        public Image icon;
        public void SetData(MsgArenaFamous.Lst info )
        {
            // wks and wke are split on '-' and only parts 1 and 2 are used, so a y-m-d value
            // becomes "m.d" and the span reads "m.d-m.d". Each value needs at least three parts.
            string[] sDay = info.wks.Split('-');
            string[] eDay = info.wke.Split('-');
            textDate.text = sDay[1]+"."+ sDay[2]+ "-" +eDay[1]+"."+eDay[2]; 
            // An empty name is shown as " --".
            cellName.text = info.nm=="" ? " --" : info.nm;
            textScore.text = info.s.ToString();
        }
    }
}
