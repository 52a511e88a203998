/*
 * One second after Start, if NewbieReward.isShowNewbieTask is set, triggers "EVT_TASK_TITLE_SHOW"
 * with the platform prefab bundle and "newbie_reward_title", so a listener can load the title
 * widget. It listens to "pig_hide_title" only while enabled, and that handler does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class NewbieRewardView : MonoBehaviour
    {
        void Start()
        {
            Invoke("InitView", 1.0f);
        }

        void InitView()
        {
            if (NewbieReward.isShowNewbieTask)
            {
               EventCenter.Trigger("EVT_TASK_TITLE_SHOW", NewbieReward.inst.GetPrefabPlatform(), "newbie_reward_title");
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("pig_hide_title", OnEvtGoldenPigEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("pig_hide_title", OnEvtGoldenPigEnd);
        }

        // 金猪的显示与隐藏
        void OnEvtGoldenPigEnd(params object[] arr)
        {
        }

        void OnEventShowEnd(params object[] arr)
        {
            if (NewbieReward.isShowNewbieTask)
            {
                EventCenter.Trigger("EVT_TASK_TITLE_SHOW", NewbieReward.inst.GetPrefabPlatform(), "newbie_reward_title");
            }
        }
    }
}
