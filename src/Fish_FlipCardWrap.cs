/// <summary>
/// Exposes the Fish.FlipCard MonoBehaviour to Lua. Register declares the class with MonoBehaviour
/// as its base, binds three argument-free methods, an equality operator, tostring and read-write bg
/// and fg fields. Every callback reads its target from stack slot 1, forwards to the C# member, and
/// turns any exception into a Lua error through toluaL_exception.
/// </summary>
public class Fish_FlipCardWrap 
{
    public static void Register(LuaInterface.LuaState L)
    {
        // Naming MonoBehaviour as the base lets Lua reach members bound for that base type as
        // well.
        L.BeginClass(typeof(Fish.FlipCard), typeof(UnityEngine.MonoBehaviour));
        L.RegFunction("FlipToBack", FlipToBack);
        L.RegFunction("FlipToFront", FlipToFront);
        L.RegFunction("Circle", Circle);
        // Lua's equality metamethod is routed to UnityEngine.Object's == operator.
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        L.RegVar("bg", get_bg, set_bg);
        L.RegVar("fg", get_fg, set_fg);
        L.EndClass();
    }
    
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int FlipToBack(System.IntPtr L)
    {
        try
        {
            // Exactly one argument, the card itself, is required; calling with colon syntax from
            // Lua supplies it.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Fish.FlipCard obj = (Fish.FlipCard)LuaInterface.ToLua.CheckObject<Fish.FlipCard>(L, 1);
            obj.FlipToBack();
            // Returns 0 because the method gives nothing back to Lua.
            return 0;
        }
        catch(System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int FlipToFront(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Fish.FlipCard obj = (Fish.FlipCard)LuaInterface.ToLua.CheckObject<Fish.FlipCard>(L, 1);
            obj.FlipToFront();
            return 0;
        }
        catch(System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Circle(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Fish.FlipCard obj = (Fish.FlipCard)LuaInterface.ToLua.CheckObject<Fish.FlipCard>(L, 1);
            obj.Circle();
            return 0;
        }
        catch(System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
            // UnityEngine.Object's == counts a destroyed object as equal to null, so a destroyed
            // card compares equal to nil.
            bool o = arg0==arg1;
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch(System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_bg(System.IntPtr L)
    {
        object o = null;
        try
        {
            // o is set before the cast so that the catch block can pass it on and report indexing
            // a nil value when the target is missing.
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Transform ret = ((Fish.FlipCard)o).bg;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bg on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_fg(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.GameObject ret = ((Fish.FlipCard)o).fg;
            // The GameObject is pushed with PushSealed, whereas bg's Transform is pushed with
            // Push.
            LuaInterface.ToLua.PushSealed(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fg on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_bg(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Fish.FlipCard obj = (Fish.FlipCard)o;
            // The value argument is slot 2 and must be a Transform; slot 1 is the card.
            UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
            obj.bg = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bg on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_fg(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Fish.FlipCard obj = (Fish.FlipCard)o;
            // Uses the overload that takes a Type object for the GameObject check instead of the
            // generic CheckObject form.
            UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
            obj.fg = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fg on a nil value");
        }
    }
}
