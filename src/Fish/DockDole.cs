/*
 * A dole button placed like DockCert: LeftNext during play, Left otherwise. It asks the server for
 * dole data at Start and is visible while DoleData.inst.info exists with an endTime after
 * Utils.GetTimeStamp(). Update events re-evaluate that check, and the end event always hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class DockDole : Dock
    {
        public DockDole() : base("ui_dole", "dole_btn", Dock.Position.Left, 0, false)
        {
            

        }

        void Start()
        {
            EventCenter.Listen("dole_update", OnEvtDoleUpdate);
            EventCenter.Listen("dole_end", OnEvtDoleEnd);
            NetSender.DoleUpdate();
            if(Game.playing){
                this.pos = Dock.Position.LeftNext;
            }else{
                this.pos = Dock.Position.Left;
            }

            // endTime and Utils.GetTimeStamp() are compared directly, so both must use the same
            // unit. Missing info counts as no dole.
            if(DoleData.inst.info != null && DoleData.inst.info.endTime > Utils.GetTimeStamp())
            {
                Show();
            }
        }

        void OnDestroy()
        {
            EventCenter.Ignore("dole_update", OnEvtDoleUpdate);
            EventCenter.Ignore("dole_end", OnEvtDoleEnd);
        }

        void OnEvtDoleUpdate(params object[] arr)
        {
            if (DoleData.inst.info != null && DoleData.inst.info.endTime > Utils.GetTimeStamp())
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        void OnEvtDoleEnd(params object[] arr)
        {
            Hide();
        }
    }
}
