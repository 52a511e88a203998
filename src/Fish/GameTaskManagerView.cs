/*
 * Loads the task_title prefab under this object at Start and reacts to the mid-tips event raised
 * by the newbie task model. When a big Nian monster is active, the newbie task goes straight to
 * the title bar through EVT_TASK_TITLE_SHOW. Otherwise, unless the free-guide task UI is valid, it
 * plays the start effect prefab and sound.
 */
using UnityEngine;

namespace Fish
{
    public class GameTaskManagerView : MonoBehaviour
    {
        void Start()
        {
            InitView();
        }

        void InitView()
        {
            Asset.LoadPrefab(transform, "ui_game", "task_title");
        }

        void OnEnable()
        {
            EventCenter.Listen("EVT_SHOW_MID_TIPS", OnNewBieTaskSync);
            EventCenter.Listen("EVT_NEWBIE_TASK_REWARD_GETED", OnHideTopTitle);
        }

        void OnHideTopTitle(object[] arr)
        {
        }

        void OnNewBieTaskSync(object[] arr)
        {
            if (NianMonster.inst.bigNianStat > 0)
            {
                EventCenter.Trigger("EVT_TASK_TITLE_SHOW", "ui_game", "newbie_task_title");
                return;
            }
            if (FreeGuideMgr.IsValidNewTaskUI())
            { return; }
            Asset.LoadPrefab(transform, "ui_effect", "eff_rwks_ziti");
            Audio.PlayEffect("mission_start");
        }

        void OnDisable()
        {
            EventCenter.Ignore("EVT_SHOW_MID_TIPS", OnNewBieTaskSync);
            EventCenter.Ignore("EVT_NEWBIE_TASK_REWARD_GETED", OnHideTopTitle);
        }
    }
}
