// Small working replacement for tolua's LuaDLL, written from its callers: the Lua 5.1 C API of Debian's
// liblua5.1 (DllImport), plus the tolua helpers the *Wrap files call. Checks throw LuaException instead of
// longjmp-ing through managed frames; luaL_throw/toluaL_exception return an error marker that the Lua side
// of every registered function turns into a Lua error (see LuaState's boot chunk).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    public static class LuaDLL
    {
        const string LIB = "liblua5.1.so.0";
        public const int LUA_REGISTRYINDEX = -10000, LUA_GLOBALSINDEX = -10002, LUA_MULTRET = -1;
        public const int LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3, LUA_TSTRING = 4,
            LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8;

        [DllImport(LIB)] public static extern IntPtr luaL_newstate();
        [DllImport(LIB)] public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LIB)] public static extern void lua_close(IntPtr L);
        [DllImport(LIB)] public static extern int lua_gettop(IntPtr L);
        [DllImport(LIB)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(LIB)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(LIB)] public static extern void lua_insert(IntPtr L, int idx);
        [DllImport(LIB)] public static extern int lua_type(IntPtr L, int idx);
        [DllImport(LIB)] static extern IntPtr lua_typename(IntPtr L, int tp);
        [DllImport(LIB)] public static extern int lua_isnumber(IntPtr L, int idx);
        [DllImport(LIB)] public static extern double lua_tonumber(IntPtr L, int idx);
        [DllImport(LIB, EntryPoint = "lua_toboolean")] static extern int lua_toboolean_native(IntPtr L, int idx);
        [DllImport(LIB)] static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
        [DllImport(LIB)] public static extern UIntPtr lua_objlen(IntPtr L, int idx);
        [DllImport(LIB)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LIB)] public static extern IntPtr lua_topointer(IntPtr L, int idx);
        [DllImport(LIB)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(LIB)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LIB)] static extern void lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LIB, EntryPoint = "lua_pushboolean")] static extern void lua_pushboolean_native(IntPtr L, int b);
        [DllImport(LIB)] public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        [DllImport(LIB)] public static extern void lua_rawget(IntPtr L, int idx);
        [DllImport(LIB)] public static extern void lua_rawgeti(IntPtr L, int idx, int n);
        [DllImport(LIB)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(LIB)] public static extern void lua_rawseti(IntPtr L, int idx, int n);
        [DllImport(LIB)] public static extern void lua_getfield(IntPtr L, int idx, string k);
        [DllImport(LIB)] public static extern void lua_setfield(IntPtr L, int idx, string k);
        [DllImport(LIB)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LIB)] public static extern IntPtr lua_newuserdata(IntPtr L, UIntPtr size);
        [DllImport(LIB)] public static extern int lua_getmetatable(IntPtr L, int idx);
        [DllImport(LIB)] public static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(LIB)] public static extern void lua_call(IntPtr L, int nargs, int nresults);
        [DllImport(LIB)] public static extern int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc);
        [DllImport(LIB)] public static extern int lua_next(IntPtr L, int idx);
        [DllImport(LIB)] static extern int luaL_loadbuffer(IntPtr L, byte[] buff, UIntPtr sz, string name);
        [DllImport(LIB)] public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(LIB)] public static extern void luaL_unref(IntPtr L, int t, int r);
        [DllImport(LIB)] public static extern void luaL_where(IntPtr L, int lvl);

        public static void lua_pop(IntPtr L, int n) => lua_settop(L, -n - 1);
        public static bool lua_isnil(IntPtr L, int idx) => lua_type(L, idx) == LUA_TNIL;
        public static bool lua_toboolean(IntPtr L, int idx) => lua_toboolean_native(L, idx) != 0;
        public static void lua_pushboolean(IntPtr L, bool b) => lua_pushboolean_native(L, b ? 1 : 0);
        public static void lua_pushinteger(IntPtr L, long n) => lua_pushnumber(L, n);
        /// <summary>
        /// Pushes a plain double here, so integers beyond 2^53 are rounded (2^53 + 1 arrives as
        /// 2^53); tolua's own version pushes its int64 userdata instead.
        /// </summary>
        public static void tolua_pushint64(IntPtr L, long n) => lua_pushnumber(L, n);
        public static string luaL_typename(IntPtr L, int idx) => Marshal.PtrToStringAnsi(lua_typename(L, lua_type(L, idx)));
        public static int abs_index(IntPtr L, int idx) => idx > 0 || idx <= LUA_REGISTRYINDEX ? idx : lua_gettop(L) + idx + 1;

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) { lua_pushnil(L); return; }
            byte[] b = Encoding.UTF8.GetBytes(s);
            lua_pushlstring(L, b, (UIntPtr)b.Length);
        }

        public static string lua_tostring(IntPtr L, int idx)
        {
            IntPtr p = lua_tolstring(L, idx, out UIntPtr len);
            if (p == IntPtr.Zero) return null;
            byte[] b = new byte[(int)len];
            Marshal.Copy(p, b, 0, b.Length);
            return Encoding.UTF8.GetString(b);
        }

        public static int luaL_loadbuffer(IntPtr L, byte[] buff, string name) => luaL_loadbuffer(L, buff, (UIntPtr)buff.Length, name);

        static Exception ArgError(IntPtr L, int pos, string expected) =>
            new LuaException($"bad argument #{pos} ({expected} expected, got {luaL_typename(L, pos)})");

        public static double luaL_checknumber(IntPtr L, int pos)
        {
            if (lua_isnumber(L, pos) == 0) throw ArgError(L, pos, "number");
            return lua_tonumber(L, pos);
        }

        public static bool luaL_checkboolean(IntPtr L, int pos)
        {
            if (lua_type(L, pos) != LUA_TBOOLEAN) throw ArgError(L, pos, "boolean");
            return lua_toboolean(L, pos);
        }

        /// <summary>
        /// Accepts only a Lua number here, and the cast truncates toward zero (2.9 gives 2);
        /// tolua's version also takes its int64 userdata.
        /// </summary>
        public static long tolua_checkint64(IntPtr L, int pos) => (long)luaL_checknumber(L, pos);

        // Raises msg as a Lua error once this C function returns (the return value must be returned).
        public static int luaL_throw(IntPtr L, string msg)
        {
            string where = "";
            for (int lvl = 1; lvl < 8 && where == ""; lvl++)
            {
                luaL_where(L, lvl);
                string w = lua_tostring(L, -1);
                lua_pop(L, 1);
                if (w != null && !w.StartsWith("tolua:")) where = w;
            }
            lua_getfield(L, LUA_REGISTRYINDEX, LuaState.ErrKey);
            lua_pushstring(L, where + msg);
            return 2;
        }

        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            LuaState.lastException = e;
            return luaL_throw(L, o == null && msg != null ? msg : e.Message);
        }
    }
}
