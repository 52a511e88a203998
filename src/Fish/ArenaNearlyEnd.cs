/*
 * Arena near-end tip; SetData writes the given number of minutes into its text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 竞技比赛即将结束提示
    /// </summary>
    public class ArenaNearlyEnd : MonoBehaviour
    {
        public Text textMinute;

        public void SetData(int minute)
        {
            textMinute.text = minute.ToString();
        }
    }
}
