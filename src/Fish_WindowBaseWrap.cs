/// <summary>
/// Exposes Fish.WindowBase to Lua as a class deriving from MonoBehaviour, with a CloseWindow
/// method, equality and tostring metamethods, and a readable and writable anchor property. Register
/// must run on a LuaState before Lua code can use these members. Each callback reads its arguments
/// from the Lua stack, where slot 1 is the window itself. It returns how many values it pushed and
/// turns any C# exception into a Lua error.
/// </summary>
public class Fish_WindowBaseWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.WindowBase), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("CloseWindow", new LuaInterface.LuaCSFunction(CloseWindow));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("anchor", new LuaInterface.LuaCSFunction(get_anchor), new LuaInterface.LuaCSFunction(set_anchor));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CloseWindow(System.IntPtr L)
	{
		try
		{
			// An argument count of 1 means only the window itself, as passed by a colon call, with
			// no extra arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.WindowBase obj = (Fish.WindowBase)LuaInterface.ToLua.CheckObject<Fish.WindowBase>(L, 1);
			obj.CloseWindow();
			return 0;
		}
		catch (System.Exception e)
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
			// Both sides are cast to UnityEngine.Object, so Unity's overloaded == decides equality
			// rather than plain reference identity.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_anchor(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to the error report, which uses
		// the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.WindowBase obj = (Fish.WindowBase)o;
			UnityEngine.GameObject ret = obj.anchor;
			// Pushes one value, so 1 is returned.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index anchor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_anchor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.WindowBase obj = (Fish.WindowBase)o;
			// Slot 2 is checked against GameObject, so a value of another type raises an error
			// before anchor is assigned.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.anchor = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index anchor on a nil value");
		}
	}
}
