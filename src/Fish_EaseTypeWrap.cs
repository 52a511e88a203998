/// <summary>
/// Makes the Fish.EaseType enum readable from Lua as a table of constants plus an IntToEnum
/// converter. Register opens an enum table, binds each named member to a getter that pushes that
/// constant, adds IntToEnum, closes the table, and then installs CheckType and Push into the tolua
/// trait slots for this enum. Once those slots are set, any generic tolua code that checks or
/// pushes an EaseType argument goes through the methods here. The getters and IntToEnum are native
/// callbacks, each returning the count of values it pushes.
/// </summary>
public class Fish_EaseTypeWrap 
{
    public static void Register(LuaInterface.LuaState L)
    {
        // Every RegVar and RegFunction below attaches to the table opened here, so they must stay
        // between BeginEnum and EndEnum.
        L.BeginEnum(typeof(Fish.EaseType));
        // Each member gets a getter and a null setter, so Lua can read the constant but cannot
        // assign to it.
        L.RegVar("Linear", get_Linear, null);
        L.RegVar("SineIn", get_SineIn, null);
        L.RegVar("SineOut", get_SineOut, null);
        L.RegVar("SineInOut", get_SineInOut, null);
        L.RegVar("QuadIn", get_QuadIn, null);
        L.RegVar("QuadOut", get_QuadOut, null);
        L.RegVar("QuadInOut", get_QuadInOut, null);
        L.RegVar("CubicIn", get_CubicIn, null);
        L.RegVar("CubicOut", get_CubicOut, null);
        L.RegVar("CubicInOut", get_CubicInOut, null);
        L.RegVar("QuartIn", get_QuartIn, null);
        L.RegVar("QuartOut", get_QuartOut, null);
        L.RegVar("QuartInOut", get_QuartInOut, null);
        L.RegVar("QuintIn", get_QuintIn, null);
        L.RegVar("QuintOut", get_QuintOut, null);
        L.RegVar("QuintInOut", get_QuintInOut, null);
        L.RegVar("ExpoIn", get_ExpoIn, null);
        L.RegVar("ExpoOut", get_ExpoOut, null);
        L.RegVar("ExpoInOut", get_ExpoInOut, null);
        L.RegVar("CircIn", get_CircIn, null);
        L.RegVar("CircOut", get_CircOut, null);
        L.RegVar("CircInOut", get_CircInOut, null);
        L.RegVar("ElasticIn", get_ElasticIn, null);
        L.RegVar("ElasticOut", get_ElasticOut, null);
        L.RegVar("ElasticInOut", get_ElasticInOut, null);
        L.RegVar("BackIn", get_BackIn, null);
        L.RegVar("BackOut", get_BackOut, null);
        L.RegVar("BackInOut", get_BackInOut, null);
        L.RegVar("BounceIn", get_BounceIn, null);
        L.RegVar("BounceOut", get_BounceOut, null);
        L.RegVar("BounceInOut", get_BounceInOut, null);
        // Custom is registered like the others; this binding adds no behaviour of its own for it.
        L.RegVar("Custom", get_Custom, null);
        // IntToEnum lets Lua turn a plain number, for example one stored in a table or sent over a
        // message, back into an EaseType.
        L.RegFunction("IntToEnum",IntToEnum);
        // Closing the table finishes the Lua side; the trait assignments that follow concern the
        // C# side only.
        L.EndEnum();
        // These static slots are per enum type, so calling Register a second time simply stores
        // the same methods again.
        LuaInterface.TypeTraits<Fish.EaseType>.Check = CheckType;
        LuaInterface.StackTraits<Fish.EaseType>.Push = Push;
    }
    /// <summary>
    /// Delegates to the general enum push of ToLua; this wrapper exists so the trait slot has a
    /// method of the exact delegate shape.
    /// </summary>
    static void Push(System.IntPtr L, Fish.EaseType arg)
    {
        LuaInterface.ToLua.Push(L, arg);
    }
    
    /// <summary>
    /// pos is a Lua stack index, and the test is delegated to TypeChecker with this enum's Type.
    /// </summary>
    static bool CheckType(System.IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckEnumType(typeof(Fish.EaseType), L, pos);
    }    
    
    
    /// <summary>
    /// Every get_ callback has the same form: it pushes one fixed EaseType constant and returns 1,
    /// the number of results Lua receives.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Linear(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.Linear);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_SineIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.SineIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_SineOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.SineOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_SineInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.SineInOut);
        return 1;
    }
    
    /// <summary>
    /// The Quad, Cubic, Quart and Quint getters follow the same pattern, each pushing its own In,
    /// Out or InOut constant.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuadIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuadIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuadOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuadOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuadInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuadInOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_CubicIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.CubicIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_CubicOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.CubicOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_CubicInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.CubicInOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuartIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuartIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuartOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuartOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuartInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuartInOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuintIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuintIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuintOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuintOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_QuintInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.QuintInOut);
        return 1;
    }
    
    /// <summary>
    /// The Expo, Circ, Elastic, Back and Bounce getters are likewise fixed pushes with no arguments
    /// read from the stack.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ExpoIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.ExpoIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ExpoOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.ExpoOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ExpoInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.ExpoInOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_CircIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.CircIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_CircOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.CircOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_CircInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.CircInOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ElasticIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.ElasticIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ElasticOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.ElasticOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ElasticInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.ElasticInOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_BackIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.BackIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_BackOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.BackOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_BackInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.BackInOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_BounceIn(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.BounceIn);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_BounceOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.BounceOut);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_BounceInOut(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.BounceInOut);
        return 1;
    }
    
    /// <summary>
    /// Custom is pushed the same way as every other member.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Custom(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EaseType.Custom);
        return 1;
    }
    
    
    /// <summary>
    /// Reads only stack slot 1; any further arguments are ignored.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int IntToEnum(System.IntPtr L)
    {
        // lua_tonumber returns a double and the cast truncates toward zero, so 3.7 becomes 3 and
        // -0.5 becomes 0.
        int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
        // The cast is not range-checked, so a number such as 999 gives an EaseType holding 999
        // with no named member.
        Fish.EaseType o = (Fish.EaseType)arg0;
        LuaInterface.ToLua.Push(L, o);
        return 1;
    }
    
}
