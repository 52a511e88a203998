/*
 * An arena button in the left slot. It is shown once, at Start, if RoomList has info for room
 * 28010, and this class never hides it.
 */
using UnityEngine;

namespace Fish
{
    public class DockArena : Dock
    {
        public DockArena() : base("ui_arena", "arena_btn", Dock.Position.Left, 0, false)
        {


        }

        void Start()
        {
            if(RoomList.inst.GetRoomInfo(28010) != null)
            {
                Show();
            }
        }
    }
}
