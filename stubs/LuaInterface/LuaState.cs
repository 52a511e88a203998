// Small working replacement for tolua's LuaState, written from its callers (LuaUtils and the *Wrap files):
// a Lua 5.1 state with the standard libs, files found through LuaFileUtils, class binding
// (BeginModule/BeginClass/RegFunction/RegVar ...) and the C# object cache behind pushed userdata.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using static LuaInterface.LuaDLL;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        internal const string ErrKey = "cs.err", IdKey = "cs.state";
        internal static Exception lastException;
        static readonly Dictionary<int, LuaState> states = new Dictionary<int, LuaState>();
        static readonly List<LuaCSFunction> alive = new List<LuaCSFunction>();   // delegates held by native code
        static readonly LuaCSFunction gcFn = Collect, loaderFn = Loader;
        static int nextId;

        public IntPtr L;
        readonly int id;
        readonly int wrapRef, classRef, uboxRef, tracebackRef;
        readonly List<object> objs = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> cache = new Dictionary<object, int>(new SameObject());
        readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        readonly Stack<bool> ownModule = new Stack<bool>();
        int moduleDepth;

        // The Lua side of binding: error marker check around every C# function, and the class tables.
        const string Boot = @"
local ERR, gc, loader = ...
local function chk(a, ...)
  if rawequal(a, ERR) then error((...), 0) end
  return a, ...
end
local function wrap(f) return function(...) return chk(f(...)) end end
local function find(c, k)
  while c do
    local v = rawget(c, k)
    if v ~= nil then return v end
    local g = rawget(c, '.get')[k]
    if g then return nil, g end
    c = rawget(c, '.base')
  end
end
local function newclass(base, name)
  local cls = {['.get'] = {}, ['.set'] = {}, ['.base'] = base, ['.name'] = name, __gc = gc}
  cls.__index = function(t, k)
    local v, g = find(cls, k)
    if g then return g(t) end
    return v
  end
  cls.__newindex = function(t, k, v)
    local c = cls
    while c do
      local s = rawget(c, '.set')[k]
      if s then return s(t, v) end
      c = rawget(c, '.base')
    end
    if rawequal(t, cls) then rawset(t, k, v) else error('field or property ' .. tostring(k) .. ' does not exist in ' .. name, 2) end
  end
  return setmetatable(cls, {__index = cls.__index, __newindex = cls.__newindex})
end
table.insert(package.loaders, 2, wrap(loader))
return wrap, newclass";

        public LuaState()
        {
            L = luaL_newstate();
            luaL_openlibs(L);
            id = ++nextId;
            states[id] = this;
            lua_pushnumber(L, id);
            lua_setfield(L, LUA_REGISTRYINDEX, IdKey);
            lua_createtable(L, 0, 0);
            lua_setfield(L, LUA_REGISTRYINDEX, ErrKey);
            lua_createtable(L, 0, 0);                      // ubox: slot -> userdata, weak values
            lua_createtable(L, 0, 1);
            lua_pushstring(L, "v");
            lua_setfield(L, -2, "__mode");
            lua_setmetatable(L, -2);
            uboxRef = luaL_ref(L, LUA_REGISTRYINDEX);
            lua_getfield(L, LUA_GLOBALSINDEX, "debug");
            lua_getfield(L, -1, "traceback");
            tracebackRef = luaL_ref(L, LUA_REGISTRYINDEX);
            lua_pop(L, 1);
            if (luaL_loadbuffer(L, Encoding.UTF8.GetBytes(Boot), "=tolua") != 0) throw new LuaException(lua_tostring(L, -1));
            lua_getfield(L, LUA_REGISTRYINDEX, ErrKey);
            PushCFunction(L, gcFn);
            PushCFunction(L, loaderFn);
            lua_call(L, 3, 2);
            classRef = luaL_ref(L, LUA_REGISTRYINDEX);
            wrapRef = luaL_ref(L, LUA_REGISTRYINDEX);
            BeginClass(typeof(object), null, "System.Object");     // metatable of objects of unbound types
            RegFunction("__tostring", ToLua.op_ToString);
            EndClass();
            lua_pushnil(L);
            lua_setfield(L, LUA_GLOBALSINDEX, "System.Object");
        }

        public void Dispose()
        {
            if (L == IntPtr.Zero) return;
            lua_close(L);
            states.Remove(id);
            L = IntPtr.Zero;
        }

        internal static LuaState Get(IntPtr L)
        {
            lua_getfield(L, LUA_REGISTRYINDEX, IdKey);
            int n = (int)lua_tonumber(L, -1);
            lua_pop(L, 1);
            return states[n];
        }

        static void PushCFunction(IntPtr L, LuaCSFunction fn)
        {
            lock (alive) alive.Add(fn);
            lua_pushcclosure(L, Marshal.GetFunctionPointerForDelegate(fn), 0);
        }

        // A C# function as Lua sees it: wrapped so that the error marker becomes a Lua error.
        void PushFunction(LuaCSFunction fn)
        {
            lua_rawgeti(L, LUA_REGISTRYINDEX, wrapRef);
            PushCFunction(L, fn);
            lua_call(L, 1, 1);
        }

        // Calls the function under its nargs arguments; returns the stack index below the results.
        internal int PCall(IntPtr L, int nargs)
        {
            int errIdx = lua_gettop(L) - nargs;
            lua_rawgeti(L, LUA_REGISTRYINDEX, tracebackRef);
            lua_insert(L, errIdx);
            lastException = null;
            if (lua_pcall(L, nargs, LUA_MULTRET, errIdx) != 0)
            {
                string msg = lua_tostring(L, -1) ?? "error object is a " + luaL_typename(L, -1);
                Exception inner = lastException;
                lastException = null;
                lua_settop(L, errIdx - 1);
                throw new LuaException(msg, inner);
            }
            return errIdx;
        }

        void DoBuffer(byte[] buffer, string chunkName)
        {
            int top = lua_gettop(L);
            if (luaL_loadbuffer(L, buffer, chunkName) != 0)
            {
                string msg = lua_tostring(L, -1);
                lua_settop(L, top);
                throw new LuaException(msg);
            }
            PCall(L, 0);
            lua_settop(L, top);
        }

        public void DoString(string chunk, string chunkName = "LuaState.cs") => DoBuffer(Encoding.UTF8.GetBytes(chunk), chunkName);

        // head: Lua code run in the same chunk before the file's own code (LuaUtils' "local this = ...").
        public void DoFile(string fileName, byte[] head = null)
        {
            byte[] code = LuaFileUtils.Instance.ReadFile(fileName) ?? throw new LuaException("cannot open " + fileName);
            if (head != null)
            {
                byte[] all = new byte[head.Length + 1 + code.Length];
                head.CopyTo(all, 0);
                all[head.Length] = (byte)'\n';
                code.CopyTo(all, head.Length + 1);
                code = all;
            }
            DoBuffer(code, "@" + fileName);
        }

        // Pushes the value at a dotted path from the globals (raw lookups), nil if absent.
        void PushPath(string path, bool create = false)
        {
            lua_pushvalue(L, LUA_GLOBALSINDEX);
            foreach (string key in path.Split('.'))
            {
                if (lua_type(L, -1) != LUA_TTABLE) { lua_pop(L, 1); lua_pushnil(L); return; }
                lua_pushstring(L, key);
                lua_rawget(L, -2);
                if (create && lua_isnil(L, -1))
                {
                    lua_pop(L, 1);
                    lua_createtable(L, 0, 0);
                    lua_pushstring(L, key);
                    lua_pushvalue(L, -2);
                    lua_rawset(L, -4);
                }
                lua_insert(L, -2);
                lua_pop(L, 1);
            }
        }

        public object this[string path]
        {
            get
            {
                PushPath(path);
                object o = ToLua.ToVarObject(L, -1);
                lua_pop(L, 1);
                return o;
            }
            set
            {
                int dot = path.LastIndexOf('.');
                if (dot < 0) lua_pushvalue(L, LUA_GLOBALSINDEX);
                else PushPath(path.Substring(0, dot), true);
                if (lua_type(L, -1) != LUA_TTABLE) { lua_pop(L, 1); throw new LuaException(path.Substring(0, dot) + " not a Lua table"); }
                lua_pushstring(L, path.Substring(dot + 1));
                ToLua.Push(L, value);
                lua_rawset(L, -3);
                lua_pop(L, 1);
            }
        }

        /// <summary>
        /// A missing path or a value that is not a function gives null here without any logged
        /// warning, unlike tolua's GetFunction, which by default logs the miss; each call also
        /// builds a new LuaFunction.
        /// </summary>
        public LuaFunction GetFunction(string path) => this[path] as LuaFunction;

        public LuaTable GetTable(string path) => this[path] as LuaTable;

        // ---- binding (tolua's LuaBinder calls BeginModule, the *Wrap files the rest) ----
        public void BeginModule(string name)
        {
            if (name == null) { lua_pushvalue(L, LUA_GLOBALSINDEX); moduleDepth++; return; }
            if (moduleDepth == 0) lua_pushvalue(L, LUA_GLOBALSINDEX);
            lua_pushstring(L, name);
            lua_rawget(L, -2);
            if (lua_type(L, -1) != LUA_TTABLE)
            {
                lua_pop(L, 1);
                lua_createtable(L, 0, 0);
                lua_pushstring(L, name);
                lua_pushvalue(L, -2);
                lua_rawset(L, -4);
            }
            if (moduleDepth == 0) { lua_insert(L, -2); lua_pop(L, 1); }
            moduleDepth++;
        }

        public void EndModule()
        {
            lua_pop(L, 1);
            moduleDepth--;
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            ownModule.Push(moduleDepth == 0);
            if (moduleDepth == 0) lua_pushvalue(L, LUA_GLOBALSINDEX);
            name = name ?? t.Name;
            lua_rawgeti(L, LUA_REGISTRYINDEX, classRef);
            if (baseType != null && classes.TryGetValue(baseType, out int b)) lua_rawgeti(L, LUA_REGISTRYINDEX, b);
            else lua_pushnil(L);
            lua_pushstring(L, t.FullName);
            lua_call(L, 2, 1);
            lua_pushvalue(L, -1);
            classes[t] = luaL_ref(L, LUA_REGISTRYINDEX);
            lua_pushstring(L, name);
            lua_pushvalue(L, -2);
            lua_rawset(L, -4);
        }

        public void EndClass()
        {
            lua_pop(L, ownModule.Pop() ? 2 : 1);
        }

        public void BeginEnum(Type t)
        {
            BeginClass(t, null);
            RegFunction("__tostring", ToLua.op_ToString);
        }

        public void EndEnum() => EndClass();

        public void RegFunction(string name, LuaCSFunction fn)
        {
            lua_pushstring(L, name);
            PushFunction(fn);
            lua_rawset(L, -3);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            if (get != null) RegAccessor(".get", name, get);
            if (set != null) RegAccessor(".set", name, set);
        }

        void RegAccessor(string table, string name, LuaCSFunction fn)
        {
            lua_pushstring(L, table);
            lua_rawget(L, -2);
            RegFunction(name, fn);
            lua_pop(L, 1);
        }

        public void RegConstant(string name, double d)
        {
            lua_pushstring(L, name);
            lua_pushnumber(L, d);
            lua_rawset(L, -3);
        }

        // ---- objects: one userdata per live object (weak ubox), holding its slot in objs ----
        internal void PushObject(IntPtr L, object o)
        {
            lua_rawgeti(L, LUA_REGISTRYINDEX, uboxRef);
            if (cache.TryGetValue(o, out int slot))
            {
                lua_rawgeti(L, -1, slot);
                if (!lua_isnil(L, -1)) { lua_insert(L, -2); lua_pop(L, 1); return; }
                lua_pop(L, 1);
            }
            slot = freeSlots.Count > 0 ? freeSlots.Pop() : objs.Count;
            if (slot == objs.Count) objs.Add(o); else objs[slot] = o;
            cache[o] = slot;
            Marshal.WriteInt32(lua_newuserdata(L, (UIntPtr)4), slot);
            lua_rawgeti(L, LUA_REGISTRYINDEX, MetaOf(o.GetType()));
            lua_setmetatable(L, -2);
            lua_pushvalue(L, -1);
            lua_rawseti(L, -3, slot);
            lua_insert(L, -2);
            lua_pop(L, 1);
        }

        int MetaOf(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (classes.TryGetValue(t, out int r)) return r;
            return classes[typeof(object)];
        }

        internal object ToObject(IntPtr L, int pos)
        {
            if (lua_type(L, pos) != LUA_TUSERDATA || lua_getmetatable(L, pos) == 0) return null;
            lua_pushstring(L, ".get");
            lua_rawget(L, -2);
            bool ours = !lua_isnil(L, -1);
            lua_pop(L, 2);
            return ours ? objs[Marshal.ReadInt32(lua_touserdata(L, pos))] : null;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int Collect(IntPtr L)
        {
            try
            {
                LuaState s = Get(L);
                int slot = Marshal.ReadInt32(lua_touserdata(L, 1));
                object o = s.objs[slot];
                if (o != null && s.cache.TryGetValue(o, out int cur) && cur == slot) s.cache.Remove(o);
                s.objs[slot] = null;
                s.freeSlots.Push(slot);
            }
            catch (Exception) { }
            return 0;
        }

        // package.loaders entry: require 'a.b' reads a/b.lua through LuaFileUtils.
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int Loader(IntPtr L)
        {
            try
            {
                string file = ToLua.CheckString(L, 1).Replace('.', '/') + ".lua";
                byte[] code = LuaFileUtils.Instance.ReadFile(file);
                if (code == null) { lua_pushstring(L, "\n\tno file '" + file + "' in LuaFileUtils search paths"); return 1; }
                if (luaL_loadbuffer(L, code, "@" + file) != 0) return luaL_throw(L, lua_tostring(L, -1));
                return 1;
            }
            catch (Exception e) { return toluaL_exception(L, e); }
        }

        sealed class SameObject : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => a is ValueType ? a.Equals(b) : ReferenceEquals(a, b);
            public int GetHashCode(object o) => o is ValueType ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
        }
    }
}
