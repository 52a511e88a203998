/*
 * A festival check-in button in the left slot (order 10). It is shown once at Start when
 * Sign.festivalCheckIn is true, and this class never hides it.
 */
using UnityEngine;

namespace Fish
{
    public class DockFestivalCheckIn : Dock
    {
        public DockFestivalCheckIn() : base("ui_lobby", "festival_checkIn_btn", Dock.Position.Left, 10, false)
        {
        }

        void Start()
        {
            if (Sign.festivalCheckIn)
            {
                Show();
            }
        }
    }
}
