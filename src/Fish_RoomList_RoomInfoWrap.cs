/*
 * Exposes Fish.RoomList.RoomInfo to Lua with a constructor that takes no arguments and four
 * read/write properties: roomId, roomName, minGold and minWeapon. Each getter takes the object at
 * stack index 1 and pushes one field. Each setter takes the object at index 1 and the new value at
 * index 2, then assigns the field.
 */
using System;
using LuaInterface;

public class Fish_RoomList_RoomInfoWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.RoomList.RoomInfo), typeof(System.Object));
		L.RegFunction("New", _CreateFish_RoomList_RoomInfo);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("roomId", get_roomId, set_roomId);
		L.RegVar("roomName", get_roomName, set_roomName);
		L.RegVar("minGold", get_minGold, set_minGold);
		L.RegVar("minWeapon", get_minWeapon, set_minWeapon);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFish_RoomList_RoomInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument makes construction fail with a Lua error, so fields have to be set
			// after New().
			if (count == 0)
			{
				Fish.RoomList.RoomInfo obj = new Fish.RoomList.RoomInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.RoomList.RoomInfo.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_roomId(IntPtr L)
	{
		// o stays visible in the catch, so the error can use the nil-index message that names
		// roomId.
		object o = null;

		try
		{
			// ToObject does not check the type, so the cast below is what rejects a value that is
			// not a RoomInfo.
			o = ToLua.ToObject(L, 1);
			Fish.RoomList.RoomInfo obj = (Fish.RoomList.RoomInfo)o;
			System.Int32 ret = obj.roomId;
			// The Int32 field is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roomId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_roomName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.RoomList.RoomInfo obj = (Fish.RoomList.RoomInfo)o;
			System.String ret = obj.roomName;
			// roomName is pushed as a Lua string.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roomName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_minGold(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.RoomList.RoomInfo obj = (Fish.RoomList.RoomInfo)o;
			System.Int32 ret = obj.minGold;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index minGold on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_minWeapon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.RoomList.RoomInfo obj = (Fish.RoomList.RoomInfo)o;
			System.Int32 ret = obj.minWeapon;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index minWeapon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_roomId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.RoomList.RoomInfo obj = (Fish.RoomList.RoomInfo)o;
			// The Lua number is cast to Int32, which truncates any fraction, so 3.9 is stored as
			// 3.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.roomId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roomId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_roomName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.RoomList.RoomInfo obj = (Fish.RoomList.RoomInfo)o;
			// CheckString requires a string at index 2 before the field is changed.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.roomName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roomName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_minGold(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.RoomList.RoomInfo obj = (Fish.RoomList.RoomInfo)o;
			// The same truncating conversion applies, so minGold 100.5 is stored as 100.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.minGold = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index minGold on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_minWeapon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.RoomList.RoomInfo obj = (Fish.RoomList.RoomInfo)o;
			// minWeapon is set through the same checked-number and Int32 cast as the other integer
			// fields.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.minWeapon = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index minWeapon on a nil value");
		}
	}
}
