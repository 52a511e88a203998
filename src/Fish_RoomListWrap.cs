/*
 * Binds Fish.RoomList for Lua with a constructor, the instance methods Init and GetRoomInfo, the
 * static property inst, and the instance field autoQuickStart. Instance callbacks take the object
 * at stack index 1, which a Lua colon call supplies, and their arguments after it. The accessors
 * for inst are static: the getter pushes the shared instance, and the setter reads the new value
 * from index 2.
 */
using System;
using LuaInterface;

public class Fish_RoomListWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.RoomList), typeof(System.Object));
		L.RegFunction("Init", Init);
		L.RegFunction("GetRoomInfo", GetRoomInfo);
		L.RegFunction("New", _CreateFish_RoomList);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("inst", get_inst, set_inst);
		L.RegVar("autoQuickStart", get_autoQuickStart, set_autoQuickStart);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFish_RoomList(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.RoomList obj = new Fish.RoomList();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.RoomList.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			// The count includes the object itself, so 2 means the RoomList plus one MsgRoomList.
			ToLua.CheckArgsCount(L, 2);
			Fish.RoomList obj = (Fish.RoomList)ToLua.CheckObject<Fish.RoomList>(L, 1);
			Fish.MsgRoomList arg0 = (Fish.MsgRoomList)ToLua.CheckObject<Fish.MsgRoomList>(L, 2);
			obj.Init(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRoomInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.RoomList obj = (Fish.RoomList)ToLua.CheckObject<Fish.RoomList>(L, 1);
			// luaL_checknumber returns a double, and the cast truncates toward zero, so 2.7
			// becomes room 2.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			Fish.RoomList.RoomInfo o = obj.GetRoomInfo(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_inst(IntPtr L)
	{
		try
		{
			// This getter is static, so it reads no stack slot and pushes Fish.RoomList.inst.
			ToLua.PushObject(L, Fish.RoomList.inst);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoQuickStart(IntPtr L)
	{
		// o is declared outside the try so that the catch can pass it to toluaL_exception together
		// with the nil-index message.
		object o = null;

		try
		{
			// ToObject does no type check, so a nil or wrong value fails at the cast or the field
			// read and lands in the catch.
			o = ToLua.ToObject(L, 1);
			Fish.RoomList obj = (Fish.RoomList)o;
			System.Boolean ret = obj.autoQuickStart;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoQuickStart on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_inst(IntPtr L)
	{
		try
		{
			// For a static setter, index 1 is the class table, so the new value is taken from
			// index 2.
			Fish.RoomList.inst = (Fish.RoomList)ToLua.CheckObject<Fish.RoomList>(L, 2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoQuickStart(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.RoomList obj = (Fish.RoomList)o;
			// Index 2 must be a Lua boolean, or a Lua error is raised.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.autoQuickStart = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoQuickStart on a nil value");
		}
	}
}
