/// <summary>
/// Exposes Fish.Hall to Lua: Register declares the class with a zero-argument constructor, the
/// static SetActivity call and four static fields that Lua can read and assign. Each callback gets
/// the Lua state pointer, reads its arguments from the Lua stack, calls or touches the C# member,
/// and returns how many values it pushed back. The four variables are static fields of Fish.Hall,
/// so every Hall built through New sees the same values. Every callback catches exceptions and
/// turns them into Lua errors through toluaL_exception. The registrations in Register must stay
/// between BeginClass and EndClass so they attach to this class.
/// </summary>
public class Fish_HallWrap {
    public static void Register(LuaInterface.LuaState L) {
        L.BeginClass(typeof(Fish.Hall), typeof(object), null);
        L.RegFunction("SetActivity", new LuaInterface.LuaCSFunction(SetActivity));
        L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_Hall));
        L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
        // Each variable pairs a getter with a setter: reading hall.pearl_res in Lua runs
        // get_pearl_res, and assigning it runs set_pearl_res.
        L.RegVar("pearl_res", new LuaInterface.LuaCSFunction(get_pearl_res), new LuaInterface.LuaCSFunction(set_pearl_res));
        L.RegVar("notice_url", new LuaInterface.LuaCSFunction(get_notice_url), new LuaInterface.LuaCSFunction(set_notice_url));
        L.RegVar("show_troy", new LuaInterface.LuaCSFunction(get_show_troy), new LuaInterface.LuaCSFunction(set_show_troy));
        L.RegVar("activities", new LuaInterface.LuaCSFunction(get_activities), new LuaInterface.LuaCSFunction(set_activities));
        L.EndClass();
    }

    /// <summary>
    /// This attribute lets the static method be marshalled as a native callback, which
    /// ahead-of-time compiled runtimes require; every callback below carries it for the same
    /// reason.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateFish_Hall(System.IntPtr L) {
        try {
            // Only a call with no arguments builds a Hall: Hall.New() pushes one object and
            // returns 1, while Hall.New(x) raises the error below.
            if (LuaInterface.LuaDLL.lua_gettop(L) == 0) {
                Fish.Hall obj = new Fish.Hall();
                LuaInterface.ToLua.PushObject(L, obj);
                return 1;
            } else {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Hall.New");
            }
        } catch(System.Exception e) {
            // Turning the exception into a Lua error keeps the managed exception from unwinding
            // through native Lua frames.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetActivity(System.IntPtr L) {
        try {
            // Exactly one argument is required, so a call with none or with two raises a Lua error
            // before SetActivity runs.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // CheckObject raises a Lua error for an argument of another type.
            Fish.MsgNewActivityUpdate arg0 = (Fish.MsgNewActivityUpdate)LuaInterface.ToLua.CheckObject<Fish.MsgNewActivityUpdate>(L, 1);
            Fish.Hall.SetActivity(arg0);
            // SetActivity pushes nothing back, so the count is 0.
            return 0;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_pearl_res(System.IntPtr L) {
        try {
            // Getters read no arguments and push one value, the field's current string.
            LuaInterface.LuaDLL.lua_pushstring(L, Fish.Hall.pearl_res);
            return 1;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_notice_url(System.IntPtr L) {
        try {
            LuaInterface.LuaDLL.lua_pushstring(L, Fish.Hall.notice_url);
            return 1;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_show_troy(System.IntPtr L) {
        try {
            LuaInterface.LuaDLL.lua_pushboolean(L, Fish.Hall.show_troy);
            return 1;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_activities(System.IntPtr L) {
        try {
            // The list is pushed as a List<string>, the same type that set_activities requires on
            // assignment.
            LuaInterface.ToLua.PushSealed(L, Fish.Hall.activities);
            return 1;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_pearl_res(System.IntPtr L) {
        try {
            // The new value is argument 2; argument 1, the indexed object, is not read because the
            // field is static. A value that CheckString rejects raises a Lua error before the
            // assignment, leaving the field unchanged.
            Fish.Hall.pearl_res = LuaInterface.ToLua.CheckString(L, 2);
            return 0;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_notice_url(System.IntPtr L) {
        try {
            Fish.Hall.notice_url = LuaInterface.ToLua.CheckString(L, 2);
            return 0;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_show_troy(System.IntPtr L) {
        try {
            // luaL_checkboolean requires a boolean at argument 2, so assigning a number or string
            // raises a Lua error.
            Fish.Hall.show_troy = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_activities(System.IntPtr L) {
        try {
            // Argument 2 must be a List<string>; CheckObject rejects another type before the field
            // is replaced.
            Fish.Hall.activities = (System.Collections.Generic.List<string>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<string>));
            return 0;
        } catch(System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
}
