/*
 * Exposes Fish.Logic to Lua, mapping its static methods and the static enterRoomId field to Lua
 * functions and a property. EnterRoom and EnterGameRoom have several C# overloads, so their
 * callbacks pick one by counting the Lua arguments. Each callback turns managed exceptions into
 * Lua errors through toluaL_exception.
 */
using System;

public class Fish_LogicWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.Logic), typeof(System.Object), null);
		L.RegFunction("EnterRoom", new LuaInterface.LuaCSFunction(EnterRoom));
		L.RegFunction("CanFire", new LuaInterface.LuaCSFunction(CanFire));
		L.RegFunction("EnterGameRoom", new LuaInterface.LuaCSFunction(EnterGameRoom));
		// New accepts no arguments and returns a fresh Logic, though every member registered here
		// is static.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_Logic));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("enterRoomId", new LuaInterface.LuaCSFunction(get_enterRoomId), new LuaInterface.LuaCSFunction(set_enterRoomId));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_Logic(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.Logic obj = new Fish.Logic();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Logic.New");
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EnterRoom(IntPtr L)
	{
		try
		{
			// The argument count selects the overload: 0 calls EnterRoom(), 1 passes an int, and 2
			// passes an int and a bool; three or more reach the throw. Lua must use dot syntax,
			// because a colon call adds the class table as argument 1, where luaL_checknumber
			// fails.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.Logic.EnterRoom();
				return 0;
			}
			else if (count == 1)
			{
				// The (int) cast truncates the Lua number toward zero: 3.9 becomes 3 and -1.5
				// becomes -1.
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				Fish.Logic.EnterRoom(arg0);
				return 0;
			}
			else if (count == 2)
			{
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				Fish.Logic.EnterRoom(arg0, arg1);
				return 0;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.Logic.EnterRoom");
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CanFire(IntPtr L)
	{
		try
		{
			// CanFire takes no arguments, so even a colon call that passes the class table fails
			// the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			bool o = Fish.Logic.CanFire();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EnterGameRoom(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.Logic.EnterGameRoom();
				return 0;
			}
			else if (count == 1)
			{
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				Fish.Logic.EnterGameRoom(arg0);
				return 0;
			}
			else if (count == 2)
			{
				// Same count-based dispatch as EnterRoom, with the same truncation of the first
				// argument.
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				Fish.Logic.EnterGameRoom(arg0, arg1);
				return 0;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.Logic.EnterGameRoom");
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_enterRoomId(IntPtr L)
	{
		try
		{
			// This static getter pushes enterRoomId as an integer without reading a receiver from
			// the stack.
			LuaInterface.LuaDLL.lua_pushinteger(L, Fish.Logic.enterRoomId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_enterRoomId(IntPtr L)
	{
		try
		{
			// The value comes from slot 2 and is truncated to int, so assigning 7.8 from Lua
			// stores 7.
			Fish.Logic.enterRoomId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
