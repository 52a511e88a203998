/// <summary>
/// Exposes Fish.GActionShow to Lua, declaring Fish.GActionInstant as its base type. Each callback
/// checks the Lua stack, forwards to a constructor or instance member, and returns the number of
/// pushed results. Thrown exceptions are turned into Lua errors through toluaL_exception.
/// </summary>
public class Fish_GActionShowWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.GActionShow), typeof(Fish.GActionInstant));
		L.RegFunction("Clone", Clone);
		L.RegFunction("Update", Update);
		L.RegFunction("New", _CreateFish_GActionShow);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_GActionShow(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Any argument to New is rejected; only the no-argument constructor is bound.
			if (count == 0)
			{
				Fish.GActionShow obj = new Fish.GActionShow();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.GActionShow.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Clone(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.GActionShow obj = (Fish.GActionShow)LuaInterface.ToLua.CheckObject<Fish.GActionShow>(L, 1);
			// Clone's result is pushed as a single Fish.GAction value, hence the return of 1.
			Fish.GAction o = obj.Clone();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Update(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Fish.GActionShow obj = (Fish.GActionShow)LuaInterface.ToLua.CheckObject<Fish.GActionShow>(L, 1);
			// The second argument must be a number; the double from luaL_checknumber is narrowed
			// to float before Update.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Update(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
