/*
 * An achievement button in the right slot. It shows at Start when the achievement is valid and the
 * FreeGuideMgr module is unlocked. It also shows on show_achievement_btn without any check, or
 * when a free-guide event names "DockFreeAchievement". Listeners follow the enabled state, and
 * nothing here hides it.
 */
using UnityEngine;

namespace Fish
{
    public class DockFreeAchievement : Dock
    {
        public DockFreeAchievement() : base("ui_achievement", "btnAchievement", Dock.Position.Right, 10, false)
        {
        }

        void Start()
        {
            if (FreeGuideMgr.IsValidAchievement() && FreeGuideMgr.inst.IsUnlockGameModule("DockFreeAchievement"))
            {
                Show();
            }
        }


        void OnEnable()
        {
            EventCenter.Listen("evt_show_free_guide", OnEventShowFreeGuide);
            EventCenter.Listen("show_achievement_btn", OnEventDataReady);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_show_free_guide", OnEventShowFreeGuide);
            EventCenter.Ignore("show_achievement_btn", OnEventDataReady);
        }

        void OnEventDataReady(params object[] arr)
        {
            Show();
        }

        /// <summary>
        /// arr[0] must be a string. The button responds only when the name exactly matches this
        /// dock's literal.
        /// </summary>
        void OnEventShowFreeGuide(object[] arr)
        {
            string dockName = (string)arr[0];
            if (dockName == "DockFreeAchievement")
            {
                Show();
            }
        }
    }
}
