/// <summary>
/// Makes the Fish.EFixedBallType enum readable from Lua. Register builds an enum table in which
/// each of the four members is bound to a getter that pushes its constant, adds an IntToEnum
/// converter, and installs CheckType and Push so generic tolua code can test and push this enum.
/// Each callback returns how many values it leaves on the Lua stack.
/// </summary>
public class Fish_EFixedBallTypeWrap 
{
    public static void Register(LuaInterface.LuaState L)
    {
        // The RegVar and RegFunction calls attach to the table opened here, so they must sit
        // between BeginEnum and EndEnum.
        L.BeginEnum(typeof(Fish.EFixedBallType));
        // Passing null as the setter makes the member read-only from Lua.
        L.RegVar("White", get_White, null);
        L.RegVar("RewardA", get_RewardA, null);
        L.RegVar("RewardB", get_RewardB, null);
        L.RegVar("RewardC", get_RewardC, null);
        L.RegFunction("IntToEnum",IntToEnum);
        L.EndEnum();
        LuaInterface.TypeTraits<Fish.EFixedBallType>.Check = CheckType;
        LuaInterface.StackTraits<Fish.EFixedBallType>.Push = Push;
    }
    static void Push(System.IntPtr L, Fish.EFixedBallType arg)
    {
        LuaInterface.ToLua.Push(L, arg);
    }
    
    static bool CheckType(System.IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckEnumType(typeof(Fish.EFixedBallType), L, pos);
    }    
    
    
    /// <summary>
    /// Returns 1 because exactly one result, the constant, is pushed.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_White(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EFixedBallType.White);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_RewardA(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EFixedBallType.RewardA);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_RewardB(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EFixedBallType.RewardB);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_RewardC(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, Fish.EFixedBallType.RewardC);
        return 1;
    }
    
    
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int IntToEnum(System.IntPtr L)
    {
        // lua_tonumber yields a double, so the cast truncates toward zero: 2.9 becomes 2 and -1.5
        // becomes -1.
        int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
        // The cast is not validated, so 42 becomes an EFixedBallType holding 42 even with no
        // member of that value.
        Fish.EFixedBallType o = (Fish.EFixedBallType)arg0;
        LuaInterface.ToLua.Push(L, o);
        return 1;
    }
    
}
