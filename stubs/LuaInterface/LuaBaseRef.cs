// Small working replacement for tolua's LuaBaseRef, LuaFunction and LuaTable, written from their callers
// (LuaUtils): a registry reference to a Lua function or table; two refs to the same Lua value are Equal.
using System;
using static LuaInterface.LuaDLL;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        public int reference;
        protected readonly LuaState luaState;
        readonly IntPtr ptr;

        internal LuaBaseRef(IntPtr L, int pos)
        {
            luaState = LuaState.Get(L);
            ptr = lua_topointer(L, pos);
            lua_pushvalue(L, pos);
            reference = luaL_ref(L, LUA_REGISTRYINDEX);
        }

        public void Dispose()
        {
            if (reference > 0 && luaState.L != IntPtr.Zero) luaL_unref(luaState.L, LUA_REGISTRYINDEX, reference);
            reference = 0;
        }

        public override bool Equals(object o) => o is LuaBaseRef r && r.luaState == luaState && r.ptr == ptr;
        public override int GetHashCode() => ptr.GetHashCode();
    }

    public class LuaFunction : LuaBaseRef
    {
        internal LuaFunction(IntPtr L, int pos) : base(L, pos) { }

        // Calls the function in protected mode; a Lua error comes out as LuaException.
        public object[] Call(params object[] args)
        {
            IntPtr L = luaState.L;
            int top = lua_gettop(L);
            lua_rawgeti(L, LUA_REGISTRYINDEX, reference);
            args = args ?? new object[0];
            foreach (object a in args) ToLua.Push(L, a);
            int bottom = luaState.PCall(L, args.Length);
            object[] results = new object[lua_gettop(L) - bottom];
            for (int i = 0; i < results.Length; i++) results[i] = ToLua.ToVarObject(L, bottom + 1 + i);
            lua_settop(L, top);
            return results;
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(IntPtr L, int pos) : base(L, pos) { }

        public object this[string key]
        {
            get
            {
                IntPtr L = luaState.L;
                lua_rawgeti(L, LUA_REGISTRYINDEX, reference);
                lua_pushstring(L, key);
                lua_rawget(L, -2);
                object o = ToLua.ToVarObject(L, -1);
                lua_pop(L, 2);
                return o;
            }
            set
            {
                IntPtr L = luaState.L;
                lua_rawgeti(L, LUA_REGISTRYINDEX, reference);
                lua_pushstring(L, key);
                ToLua.Push(L, value);
                lua_rawset(L, -3);
                lua_pop(L, 1);
            }
        }
    }
}
