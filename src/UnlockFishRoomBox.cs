/*
 * Window that prompts the player to move to another room. Init picks which of three banners to
 * show from an id. Go2Room maps the same id to a room id, requests a quick start and leaves the
 * current game.
 */
using UnityEngine;
using Fish;

public class UnlockFishRoomBox : WindowBase
{
    public static bool isUnlockNewRoom = false;
    public GameObject closeBtn;
    public GameObject times_300show;
    public GameObject times_3000show;
    public GameObject times_8000show;
    int weaponId = 2114;    //所提示訴求id
    public void Init(int paramId = 2114)
    {
        weaponId = paramId;
        // An id other than these three shows no banner.
        times_300show.SetActive(weaponId == 2114);
        times_3000show.SetActive(weaponId == 2127);
        times_8000show.SetActive(weaponId == 2134);
    }
    public void Go2Room()
    {
        // Any id other than 2114 and 2127 leads to room 28005.
        if(weaponId == 2114)
        {
            Logic.enterRoomId = 28002;
        }
        else if(weaponId == 2127)
        {
            Logic.enterRoomId = 28003;
        }
        else
        {
            Logic.enterRoomId = 28005;
        }
        RoomList.inst.autoQuickStart = true;
        NetSender.LeaveGame();
        // Static, so the flag outlives this window.
        isUnlockNewRoom = true;
    }
    public void CloseBtnEvent()
    {
        CloseWindow();
    }
}
