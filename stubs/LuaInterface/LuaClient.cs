// Small working replacement for tolua's LuaClient, written from its caller LuaUtils: on Awake it opens the
// LuaState, its libs, binds the *Wrap classes through the game's LuaBinder.Bind(LuaState) (found by name,
// as tolua generates it into the game's assembly) and runs Main.lua's Main() when that file is there.
using System;
using System.Reflection;
using UnityEngine;

namespace LuaInterface
{
    public class LuaClient : MonoBehaviour
    {
        public static LuaClient Instance { get; protected set; }
        protected LuaState luaState = null;

        protected void Awake()
        {
            Instance = this;
            luaState = new LuaState();
            OpenLibs();
            Bind();
            StartMain();
        }

        protected virtual void OpenLibs() { }

        // cjson is Debian's lua-cjson module, loaded as tolua does into package.loaded.
        protected void OpenCJson() => luaState.DoString("package.loaded['cjson'] = require 'cjson'", "LuaClient.cs");

        protected virtual void Bind()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                MethodInfo bind = a.GetType("LuaBinder")?.GetMethod("Bind", new[] { typeof(LuaState) });
                if (bind != null) { bind.Invoke(null, new object[] { luaState }); return; }
            }
            Debug.LogWarning("LuaBinder.Bind(LuaState) not found: no *Wrap class is bound");
        }

        protected virtual void StartMain()
        {
            if (LuaFileUtils.Instance.FindFile("Main.lua") == null) return;
            luaState.DoFile("Main.lua");
            CallFunc("Main", null);
        }

        // Calls the Lua function at a dotted path (e.g. FishLua.insts.table1.Start) if it exists.
        public void CallFunc(string funcName, object obj)
        {
            LuaFunction f = luaState?.GetFunction(funcName);
            if (f == null) return;
            try { f.Call(obj); }
            finally { f.Dispose(); }
        }

        protected virtual void OnApplicationQuit()
        {
            luaState?.Dispose();
            luaState = null;
            Instance = null;
        }
    }
}
