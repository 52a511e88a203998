/// <summary>
/// Binds Fish.GActionTintTo for Lua under base type Fish.GActionInterval. Its New requires exactly
/// four numbers, which are narrowed to float and passed positionally to the constructor. The
/// instance callbacks check the receiver's type and forward to the matching member. Every callback
/// returns the count of pushed values and turns exceptions into Lua errors through
/// toluaL_exception.
/// </summary>
public class Fish_GActionTintToWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.GActionTintTo), typeof(Fish.GActionInterval));
		L.RegFunction("Clone", Clone);
		L.RegFunction("StartWithTarget", StartWithTarget);
		L.RegFunction("Update", Update);
		L.RegFunction("New", _CreateFish_GActionTintTo);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_GActionTintTo(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// This constructor accepts exactly four arguments and no other count; New() or New(1,
			// 2, 3) takes the throw branch.
			if (count == 4)
			{
				// Each slot must be a number. The double from luaL_checknumber is cast to float,
				// so New(1, 0.5, 0.5, 0.5) passes 1f, 0.5f, 0.5f and 0.5f in that order.
				System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				Fish.GActionTintTo obj = new Fish.GActionTintTo(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.GActionTintTo.New");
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
			Fish.GActionTintTo obj = (Fish.GActionTintTo)LuaInterface.ToLua.CheckObject<Fish.GActionTintTo>(L, 1);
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
	static int StartWithTarget(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Fish.GActionTintTo obj = (Fish.GActionTintTo)LuaInterface.ToLua.CheckObject<Fish.GActionTintTo>(L, 1);
			// The target must be a UnityEngine.GameObject; no result is pushed.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.StartWithTarget(arg0);
			return 0;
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
			Fish.GActionTintTo obj = (Fish.GActionTintTo)LuaInterface.ToLua.CheckObject<Fish.GActionTintTo>(L, 1);
			// The second argument is narrowed from a Lua number to float before being passed to
			// Update.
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
