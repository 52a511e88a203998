/// <summary>
/// Exposes Fish.GActionSequence to Lua by binding Lua names to static callbacks on a
/// LuaInterface.LuaState, with Fish.GActionInterval declared as the base type. Each callback reads
/// its arguments from the Lua stack, checks their count and types, and calls the matching static
/// factory or instance member of the sequence. It then returns how many values it pushed back. Any
/// exception thrown inside a callback is caught and passed to toluaL_exception, so it reaches Lua
/// as an error instead of unwinding through native code. No state is kept between calls.
/// </summary>
public class Fish_GActionSequenceWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The registrations below attach to the class opened here, so they must stay between
		// BeginClass and EndClass.
		L.BeginClass(typeof(Fish.GActionSequence), typeof(Fish.GActionInterval));
		L.RegFunction("CreateWithTwoActions", CreateWithTwoActions);
		L.RegFunction("Create", Create);
		L.RegFunction("Clone", Clone);
		L.RegFunction("StartWithTarget", StartWithTarget);
		L.RegFunction("Stop", Stop);
		L.RegFunction("Update", Update);
		L.RegFunction("New", _CreateFish_GActionSequence);
		// __tostring routes Lua's tostring() on an instance through the shared ToLua.op_ToString
		// handler.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a LuaCSFunction that native Lua code can call back
	/// into; every callback in this class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_GActionSequence(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs an instance; New(x) with any argument
			// reaches luaL_throw and raises the invalid-arguments error.
			if (count == 0)
			{
				Fish.GActionSequence obj = new Fish.GActionSequence();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.GActionSequence.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateWithTwoActions(System.IntPtr L)
	{
		try
		{
			// Exactly two arguments are required, and slots 1 and 2 must each hold a Fish.GAction;
			// they are passed to the factory in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Fish.GAction arg0 = (Fish.GAction)LuaInterface.ToLua.CheckObject<Fish.GAction>(L, 1);
			Fish.GAction arg1 = (Fish.GAction)LuaInterface.ToLua.CheckObject<Fish.GAction>(L, 2);
			Fish.GActionSequence o = Fish.GActionSequence.CreateWithTwoActions(arg0, arg1);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Create(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Every stack slot from index 1 to the top becomes one element of the params array.
			// Create(a, b, c) gives count 3 and a three-element array, while Create() gives count
			// 0 and an empty range.
			Fish.GActionSequence o = Fish.GActionSequence.Create(LuaInterface.ToLua.CheckParamsObject<Fish.GAction>(L, 1, count - 0));
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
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
			Fish.GActionSequence obj = (Fish.GActionSequence)LuaInterface.ToLua.CheckObject<Fish.GActionSequence>(L, 1);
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
			Fish.GActionSequence obj = (Fish.GActionSequence)LuaInterface.ToLua.CheckObject<Fish.GActionSequence>(L, 1);
			// The target is checked with the non-generic CheckObject against
			// UnityEngine.GameObject. Nothing is pushed back, so the callback returns 0.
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
	static int Stop(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.GActionSequence obj = (Fish.GActionSequence)LuaInterface.ToLua.CheckObject<Fish.GActionSequence>(L, 1);
			obj.Stop();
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
			Fish.GActionSequence obj = (Fish.GActionSequence)LuaInterface.ToLua.CheckObject<Fish.GActionSequence>(L, 1);
			// luaL_checknumber yields a double, which is narrowed to float for Update; a Lua 0.25
			// arrives as 0.25f.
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
