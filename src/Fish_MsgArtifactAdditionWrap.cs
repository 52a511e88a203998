/// <summary>
/// Exposes Fish.MsgArtifactAddition to Lua as a class with a no-argument New, a tostring hook and
/// two read-write integer fields, itemId and ratio. Register builds the class table on a LuaState.
/// Each static callback then reads its arguments from the Lua stack, works on the wrapped object
/// and returns how many values it pushed. Any C# exception is caught and turned into a Lua error
/// instead of leaving the callback.
/// </summary>
public class Fish_MsgArtifactAdditionWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass bracket the registrations, so every RegFunction and RegVar
		// between them attaches to this class, whose base is object.
		L.BeginClass(typeof(Fish.MsgArtifactAddition), typeof(object), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_MsgArtifactAddition));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("itemId", new LuaInterface.LuaCSFunction(get_itemId), new LuaInterface.LuaCSFunction(set_itemId));
		L.RegVar("ratio", new LuaInterface.LuaCSFunction(get_ratio), new LuaInterface.LuaCSFunction(set_ratio));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateFish_MsgArtifactAddition(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// New accepts no arguments. New() pushes one fresh instance and returns 1, while
			// New(5), or any call with values on the stack, raises a Lua error.
			if (count == 0)
			{
				Fish.MsgArtifactAddition obj = new Fish.MsgArtifactAddition();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.MsgArtifactAddition.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_itemId(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass the possibly-null target to the
		// error helper. A nil receiver makes the cast yield null and the field read throw, and
		// that failure comes back with the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgArtifactAddition obj = (Fish.MsgArtifactAddition)o;
			int ret = obj.itemId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index itemId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ratio(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgArtifactAddition obj = (Fish.MsgArtifactAddition)o;
			int ret = obj.ratio;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ratio on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_itemId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgArtifactAddition obj = (Fish.MsgArtifactAddition)o;
			// luaL_checknumber rejects values that are not numbers, and the int cast drops any
			// fraction toward zero. Setting itemId to 7.9 stores 7, and -7.9 stores -7.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.itemId = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index itemId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ratio(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.MsgArtifactAddition obj = (Fish.MsgArtifactAddition)o;
			// ratio uses the same conversion as itemId. Setters push nothing, so they return 0.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.ratio = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ratio on a nil value");
		}
	}
}
