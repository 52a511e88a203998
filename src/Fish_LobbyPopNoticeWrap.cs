/*
 * Exposes Fish.LobbyPopNotice to Lua as a tolua class. Register builds the class table, mapping
 * each Lua name to a static callback. Each callback reads its arguments from the Lua stack at L,
 * calls the C# member and returns how many values it pushed back. The static fields inst and
 * isFirstFish are accessed without a receiver, while the three instance fields take the object
 * from stack slot 1. Every callback catches managed exceptions and passes them to
 * toluaL_exception, which reports them as Lua errors.
 */
using System;

public class Fish_LobbyPopNoticeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that it
		// lands in this class's table.
		L.BeginClass(typeof(Fish.LobbyPopNotice), typeof(System.Object), null);
		L.RegFunction("Release", new LuaInterface.LuaCSFunction(Release));
		L.RegFunction("InitGameData", new LuaInterface.LuaCSFunction(InitGameData));
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("ShowNotice", new LuaInterface.LuaCSFunction(ShowNotice));
		// New maps to the constructor callback, so Lua creates instances with
		// LobbyPopNotice.New().
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_LobbyPopNotice));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter; inst and isFirstFish act on static fields, and
		// the other three act on instance fields.
		L.RegVar("inst", new LuaInterface.LuaCSFunction(get_inst), new LuaInterface.LuaCSFunction(set_inst));
		L.RegVar("isFirstFish", new LuaInterface.LuaCSFunction(get_isFirstFish), new LuaInterface.LuaCSFunction(set_isFirstFish));
		L.RegVar("autoHallNotice", new LuaInterface.LuaCSFunction(get_autoHallNotice), new LuaInterface.LuaCSFunction(set_autoHallNotice));
		L.RegVar("isShowVipAddStr", new LuaInterface.LuaCSFunction(get_isShowVipAddStr), new LuaInterface.LuaCSFunction(set_isShowVipAddStr));
		L.RegVar("isFirstFlap", new LuaInterface.LuaCSFunction(get_isFirstFlap), new LuaInterface.LuaCSFunction(set_isFirstFlap));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_LobbyPopNotice(IntPtr L)
	{
		try
		{
			// Only the zero-argument form is accepted: lua_gettop gives the argument count, so
			// New() succeeds while New(x) falls through to the throw.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.LobbyPopNotice obj = new Fish.LobbyPopNotice();
				// The 1 returned tells Lua that one result, the new object, is on the stack.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.LobbyPopNotice.New");
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Release(IntPtr L)
	{
		try
		{
			// The receiver is the only argument, so Lua must call notice:Release() with a colon; a
			// dot call without the object fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.LobbyPopNotice obj = (Fish.LobbyPopNotice)LuaInterface.ToLua.CheckObject<Fish.LobbyPopNotice>(L, 1);
			obj.Release();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitGameData(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Slot 1 holds the receiver and slot 2 holds the MsgGameData passed on to
			// InitGameData.
			Fish.LobbyPopNotice obj = (Fish.LobbyPopNotice)LuaInterface.ToLua.CheckObject<Fish.LobbyPopNotice>(L, 1);
			Fish.MsgGameData arg0 = (Fish.MsgGameData)LuaInterface.ToLua.CheckObject<Fish.MsgGameData>(L, 2);
			obj.InitGameData(arg0);
			// Returning 0 tells Lua the call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.LobbyPopNotice obj = (Fish.LobbyPopNotice)LuaInterface.ToLua.CheckObject<Fish.LobbyPopNotice>(L, 1);
			obj.Init();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ShowNotice(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.LobbyPopNotice obj = (Fish.LobbyPopNotice)LuaInterface.ToLua.CheckObject<Fish.LobbyPopNotice>(L, 1);
			obj.ShowNotice();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_inst(IntPtr L)
	{
		try
		{
			// Static getter: no receiver is read from the stack, so the value is read straight off
			// the class.
			LuaInterface.ToLua.PushObject(L, Fish.LobbyPopNotice.inst);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isFirstFish(IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, Fish.LobbyPopNotice.isFirstFish);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_autoHallNotice(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it to toluaL_exception along with
		// the message naming the member.
		object obj = null;

		try
		{
			// A nil in slot 1 casts to null, so reading autoHallNotice throws and control lands in
			// the catch below.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LobbyPopNotice o = (Fish.LobbyPopNotice)obj;
			bool ret = o.autoHallNotice;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoHallNotice on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isShowVipAddStr(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LobbyPopNotice o = (Fish.LobbyPopNotice)obj;
			// isShowVipAddStr holds a string, not a bool, so it is pushed with lua_pushstring and
			// set through CheckString.
			string ret = o.isShowVipAddStr;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowVipAddStr on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isFirstFlap(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LobbyPopNotice o = (Fish.LobbyPopNotice)obj;
			bool ret = o.isFirstFlap;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isFirstFlap on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_inst(IntPtr L)
	{
		try
		{
			// Setters take the new value from slot 2 because slot 1 is the table or object being
			// assigned into; for this static field, slot 1 is never read.
			Fish.LobbyPopNotice.inst = (Fish.LobbyPopNotice)LuaInterface.ToLua.CheckObject<Fish.LobbyPopNotice>(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isFirstFish(IntPtr L)
	{
		try
		{
			Fish.LobbyPopNotice.isFirstFish = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_autoHallNotice(IntPtr L)
	{
		object obj = null;

		try
		{
			// A plain cast follows ToObject, so a nil receiver fails at the assignment and a
			// receiver of another type fails at the cast; both cases end in the catch.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LobbyPopNotice o = (Fish.LobbyPopNotice)obj;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.autoHallNotice = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoHallNotice on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isShowVipAddStr(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LobbyPopNotice o = (Fish.LobbyPopNotice)obj;
			// The field is assigned only after CheckString returns, so a failing read leaves the
			// old string in place.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			o.isShowVipAddStr = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowVipAddStr on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isFirstFlap(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LobbyPopNotice o = (Fish.LobbyPopNotice)obj;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.isFirstFlap = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isFirstFlap on a nil value");
		}
	}
}
