/// <summary>
/// Gives Lua read-only access to the nine Fish.Dock.Position constants and an IntToEnum converter.
/// Register also installs CheckType and Push into ToLua's generic type and stack traits for this
/// enum. That lets generic conversion code check and push Position values through them.
/// </summary>
public class Fish_Dock_PositionWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(Fish.Dock.Position));
		// A null setter makes each constant read-only from Lua.
		L.RegVar("LeftEdge", new LuaInterface.LuaCSFunction(get_LeftEdge), null);
		L.RegVar("Left", new LuaInterface.LuaCSFunction(get_Left), null);
		L.RegVar("LeftNext", new LuaInterface.LuaCSFunction(get_LeftNext), null);
		L.RegVar("RightEdge", new LuaInterface.LuaCSFunction(get_RightEdge), null);
		L.RegVar("Right", new LuaInterface.LuaCSFunction(get_Right), null);
		L.RegVar("RightNext", new LuaInterface.LuaCSFunction(get_RightNext), null);
		L.RegVar("Top", new LuaInterface.LuaCSFunction(get_Top), null);
		L.RegVar("Bottom", new LuaInterface.LuaCSFunction(get_Bottom), null);
		L.RegVar("BottomBig", new LuaInterface.LuaCSFunction(get_BottomBig), null);
		L.RegFunction("IntToEnum", new LuaInterface.LuaCSFunction(IntToEnum));
		L.EndEnum();
		// The traits hooks are set after EndEnum, and they apply to later checks and pushes of
		// this enum type.
		LuaInterface.TypeTraits<Fish.Dock.Position>.Check = CheckType;
		LuaInterface.StackTraits<Fish.Dock.Position>.Push = Push;
	}

	static void Push(System.IntPtr L, Fish.Dock.Position arg)
	{
		LuaInterface.ToLua.Push(L, arg);
	}

	static bool CheckType(System.IntPtr L, int pos)
	{
		// Enum membership is checked against typeof(Fish.Dock.Position) for the given stack slot.
		return LuaInterface.TypeChecker.CheckEnumType(typeof(Fish.Dock.Position), L, pos);
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_LeftEdge(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.LeftEdge);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Left(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.Left);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_LeftNext(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.LeftNext);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_RightEdge(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.RightEdge);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Right(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.Right);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_RightNext(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.RightNext);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Top(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.Top);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Bottom(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.Bottom);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_BottomBig(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Fish.Dock.Position.BottomBig);
		return 1;
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int IntToEnum(System.IntPtr L)
    {
        // lua_tonumber yields 0 for a value that is not a number, so IntToEnum(nil) returns the
        // Position whose value is 0. Fractions are truncated, so 2.5 becomes 2.
        int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
        // An int-to-enum cast does not check membership. A number such as 99 yields a Position
        // with no named member.
        Fish.Dock.Position o = (Fish.Dock.Position)arg0;
        LuaInterface.ToLua.Push(L, o);
        return 1;
    }
}
