/*
 * An auto-fire skill button in the left slot (order 8). It is shown at Start once FreeGuideMgr
 * reports the "DockFreeAutoFire" module unlocked, or later when a free-guide event names that same
 * literal. It is never hidden here.
 */
using UnityEngine;

namespace Fish
{
    public class DockFreeAutoFire : Dock
    {
        public DockFreeAutoFire() : base("ui_game_ui", "skill_auto", Dock.Position.Left, 8, false)
        {
        }

        void Start()
        {
            if (FreeGuideMgr.inst.IsUnlockGameModule("DockFreeAutoFire"))
            {
                Show();
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_show_free_guide", OnEventShowFreeGuide);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_show_free_guide", OnEventShowFreeGuide);
        }

        void OnEventShowFreeGuide(object[] arr)
        {
            string dockName = (string)arr[0];
            if (dockName == "DockFreeAutoFire")
            {
                Show();
            }
        }
    }
}
