/// <summary>
/// Exposes Fish.MsgGameData.GData.HighVipBack to Lua as a class with a no-argument New, a tostring
/// hook and six read-write fields. Four of the fields (uidType, is_login_first, leftSeconds,
/// dayIndex) are ints that move as Lua numbers. The other two, days and rewards, are int-keyed
/// dictionaries that Lua receives as C# objects rather than tables. Every getter and setter reads
/// its target from stack index 1. Each catch turns a failure, including a nil target, into a Lua
/// error naming the field.
/// </summary>
public class Fish_MsgGameData_GData_HighVipBackWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.MsgGameData.GData.HighVipBack), typeof(object), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_MsgGameData_GData_HighVipBack));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("uidType", new LuaInterface.LuaCSFunction(get_uidType), new LuaInterface.LuaCSFunction(set_uidType));
		L.RegVar("days", new LuaInterface.LuaCSFunction(get_days), new LuaInterface.LuaCSFunction(set_days));
		// is_login_first is registered as an int, not a boolean. Lua treats every number as true,
		// so `if v.is_login_first then` runs even when the value is 0, and callers must compare it
		// with a number.
		L.RegVar("is_login_first", new LuaInterface.LuaCSFunction(get_is_login_first), new LuaInterface.LuaCSFunction(set_is_login_first));
		L.RegVar("leftSeconds", new LuaInterface.LuaCSFunction(get_leftSeconds), new LuaInterface.LuaCSFunction(set_leftSeconds));
		L.RegVar("rewards", new LuaInterface.LuaCSFunction(get_rewards), new LuaInterface.LuaCSFunction(set_rewards));
		L.RegVar("dayIndex", new LuaInterface.LuaCSFunction(get_dayIndex), new LuaInterface.LuaCSFunction(set_dayIndex));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateFish_MsgGameData_GData_HighVipBack(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs. HighVipBack.New() returns one object, and
			// any value on the stack raises the ctor error.
			if (count == 0)
			{
				Fish.MsgGameData.GData.HighVipBack obj = new Fish.MsgGameData.GData.HighVipBack();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.MsgGameData.GData.HighVipBack.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_uidType(System.IntPtr L)
	{
		// o lives outside the try so the catch can give the error helper the target, which is null
		// when Lua indexed a nil value. In that case the field read throws and the nil-index
		// message is reported.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			int ret = obj.uidType;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uidType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_days(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			System.Collections.Generic.Dictionary<int, Fish.MsgHighVipBackStatus.DayInfo> ret = obj.days;
			// PushSealed sends the dictionary to Lua as a C# object, not converted into a Lua
			// table, so Lua code reaches DayInfo entries through that object.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index days on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_is_login_first(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			int ret = obj.is_login_first;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index is_login_first on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_leftSeconds(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			// leftSeconds is pushed as a Lua integer, with the same int range as the C# field.
			int ret = obj.leftSeconds;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index leftSeconds on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_rewards(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			// Each int key maps to a List of RewardItem. The whole dictionary is pushed as one
			// object, the same way as days.
			System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Fish.MsgHighVipBackReward.RewardItem>> ret = obj.rewards;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rewards on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_dayIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			int ret = obj.dayIndex;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index dayIndex on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_uidType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			// The cast drops any fraction toward zero, so assigning 3.9 to uidType stores 3. A
			// value that is not a number fails luaL_checknumber and is reported through the catch.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.uidType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uidType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_days(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			// CheckObject tests slot 2 against this exact dictionary type before the cast. A value
			// of another type fails the check instead of being assigned.
			System.Collections.Generic.Dictionary<int, Fish.MsgHighVipBackStatus.DayInfo> arg0 = (System.Collections.Generic.Dictionary<int, Fish.MsgHighVipBackStatus.DayInfo>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, Fish.MsgHighVipBackStatus.DayInfo>));
			obj.days = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index days on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_is_login_first(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			// is_login_first takes a number, not a boolean. Assigning 1 stores 1, while assigning
			// true fails luaL_checknumber.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.is_login_first = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index is_login_first on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_leftSeconds(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			// The same truncating conversion applies, so assigning 59.5 to leftSeconds stores 59.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.leftSeconds = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index leftSeconds on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_rewards(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			// As with days, slot 2 must hold an object of this exact int-to-List dictionary type.
			System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Fish.MsgHighVipBackReward.RewardItem>> arg0 = (System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Fish.MsgHighVipBackReward.RewardItem>>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Fish.MsgHighVipBackReward.RewardItem>>));
			obj.rewards = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rewards on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_dayIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgGameData.GData.HighVipBack obj = (Fish.MsgGameData.GData.HighVipBack)o;
			// dayIndex follows the same number-to-int conversion as the other int setters. It
			// returns 0 because it pushes nothing.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.dayIndex = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index dayIndex on a nil value");
		}
	}
}
