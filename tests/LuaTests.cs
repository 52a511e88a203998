/*
 * Loads a Lua component from a temporary search path and checks what its script reaches through
 * the bound C# classes. Main.lua's Main sets FishLua.main, and room.lua's Start copies it, builds
 * a RoomInfo, writes a static field and catches a C# exception with pcall. Events are then routed
 * both ways between EventCenter and Lua, and destroying the view removes its table.
 */
using System;
using System.IO;
using Fish;
using LuaInterface;
using UnityEngine;
using Xunit;
using Path = System.IO.Path;

// Lua: LuaUtils (the game's LuaClient) binds the *Wrap classes through LuaBinder; a LuaComponent runs its luafile
[Collection("engine")]
public class LuaTests
{
    [Fact]
    public void LuaComponentFileUsesBoundClassesAndGetsEvents()
    {
        // A fresh directory per run keeps the written Lua files and FISH_RUN_DIR apart from other
        // runs.
        string run = Path.Combine(Path.GetTempPath(), "fish-lua-" + Guid.NewGuid().ToString("N"));
        string dir = Path.Combine(run, "Lua");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Main.lua"), "FishLua = { insts = {} }\nfunction Main() FishLua.main = true end\n");
        File.WriteAllText(Path.Combine(dir, "room.lua"), @"
function this.Start(go)
    this.main = FishLua.main
    local info = Fish.RoomList.RoomInfo.New()
    info.roomId = 7
    info.minGold = info.roomId * 100
    this.gold = info.minGold
    this.none = Fish.RoomList.inst:GetRoomInfo(3) == nil
    this.nested = Fish.Dock.Position ~= nil and Fish.MsgGameData.GData.HighVipBack ~= nil and TMPro.TMP_Text ~= nil
    Fish.Hall.notice_url = 'http://notice/' .. this.gold
    this.ok, this.err = pcall(Fish.RoomList.inst.Init, Fish.RoomList.inst, nil)
end
function this.OnEvt(n)
    this.got = (this.got or 0) + n
end
");
        Environment.SetEnvironmentVariable("FISH_RUN_DIR", run);
        LuaFileUtils.Instance.AddSearchPath(dir);
        string notice = Hall.notice_url;
        var client = new GameObject("lua");
        client.AddComponent<LuaUtils>();
        var view = new GameObject("view");
        // The view stays inactive while the component is added, so luafile is set before the
        // component becomes active.
        view.SetActive(false);
        view.AddComponent<LuaComponent>().luafile = "room.lua";
        view.SetActive(true);
        EngineLoop.Step(0.02f);
        try
        {
            LuaTable t = LuaUtils.GetTable(view, "room.lua");
            Assert.Equal(true, t["main"]);
            // roomId 7 times 100 gives 700, and Lua numbers come back as double, hence 700.0.
            Assert.Equal(700.0, t["gold"]);
            Assert.Equal(true, t["none"]);
            Assert.Equal(true, t["nested"]);
            Assert.Equal("http://notice/700", Hall.notice_url);
            // the C# exception inside RoomList.Init arrives in Lua as an error
            Assert.Equal(false, t["ok"]);
            Assert.Contains("Object reference not set", (string)t["err"]);

            LuaUtils.ListenEvent("lua_test_evt", (LuaFunction)t["OnEvt"]);
            EventCenter.Trigger("lua_test_evt", 3);
            LuaUtils.TriggerEvent("lua_test_evt", 4);
            // Both trigger paths reach the Lua listener, so 3 plus 4 gives 7; after IgnoreEvent
            // the 100 is not added.
            Assert.Equal(7.0, t["got"]);
            LuaUtils.IgnoreEvent("lua_test_evt");
            EventCenter.Trigger("lua_test_evt", 100);
            Assert.Equal(7.0, t["got"]);

            // destroyed: the component's table leaves FishLua.insts
            UnityEngine.Object.Destroy(view);
            EngineLoop.Step(0.02f);
            Assert.False(LuaUtils.HasTable(view, "room.lua"));
        }
        finally
        {
            // Hall.notice_url is static and the script overwrote it, so it is put back.
            Hall.notice_url = notice;
            UnityEngine.Object.Destroy(client);
            EngineLoop.Step(0.02f);
        }
    }
}
