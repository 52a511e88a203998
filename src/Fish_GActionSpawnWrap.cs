/// <summary>
/// Binds Fish.GActionSpawn for Lua under base type Fish.GActionInterval. It offers factories that
/// combine two, or any number of, Fish.GAction values, instance calls that forward to the spawn,
/// and read/write access to its _one and _two fields. Each method callback validates the Lua stack,
/// forwards the call, returns how many values it pushed, and converts exceptions into Lua errors
/// with toluaL_exception. The field accessors work differently: they fetch the receiver without a
/// type check and hand it to the error handler together with a nil-index message.
/// </summary>
public class Fish_GActionSpawnWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.GActionSpawn), typeof(Fish.GActionInterval));
		L.RegFunction("CreateWithTwoActions", CreateWithTwoActions);
		L.RegFunction("Create", Create);
		L.RegFunction("Clone", Clone);
		L.RegFunction("StartWithTarget", StartWithTarget);
		L.RegFunction("Stop", Stop);
		L.RegFunction("Update", Update);
		L.RegFunction("New", _CreateFish_GActionSpawn);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar pairs a getter with a setter, so Lua reads of spawn._one go through get__one and
		// assignments to it go through set__one; _two works the same way.
		L.RegVar("_one", get__one, set__one);
		L.RegVar("_two", get__two, set__two);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_GActionSpawn(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only New() with no arguments constructs an instance; any argument raises the
			// invalid-arguments error.
			if (count == 0)
			{
				Fish.GActionSpawn obj = new Fish.GActionSpawn();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.GActionSpawn.New");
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
			// Both arguments must be Fish.GAction values, checked at stack slots 1 and 2 and
			// passed to the factory in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Fish.GAction arg0 = (Fish.GAction)LuaInterface.ToLua.CheckObject<Fish.GAction>(L, 1);
			Fish.GAction arg1 = (Fish.GAction)LuaInterface.ToLua.CheckObject<Fish.GAction>(L, 2);
			Fish.GActionSpawn o = Fish.GActionSpawn.CreateWithTwoActions(arg0, arg1);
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
			// All arguments from slot 1 to the top form the params array, so Create(a, b) passes
			// two actions and Create() passes an empty range.
			Fish.GActionSpawn o = Fish.GActionSpawn.Create(LuaInterface.ToLua.CheckParamsObject<Fish.GAction>(L, 1, count - 0));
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
			Fish.GActionSpawn obj = (Fish.GActionSpawn)LuaInterface.ToLua.CheckObject<Fish.GActionSpawn>(L, 1);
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
			Fish.GActionSpawn obj = (Fish.GActionSpawn)LuaInterface.ToLua.CheckObject<Fish.GActionSpawn>(L, 1);
			// The second argument must be a UnityEngine.GameObject; nothing is pushed back, so the
			// callback returns 0.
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
			Fish.GActionSpawn obj = (Fish.GActionSpawn)LuaInterface.ToLua.CheckObject<Fish.GActionSpawn>(L, 1);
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
			Fish.GActionSpawn obj = (Fish.GActionSpawn)LuaInterface.ToLua.CheckObject<Fish.GActionSpawn>(L, 1);
			// The second argument is narrowed from a Lua number (double) to float before Update.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Update(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__one(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass along whatever ToObject returned
		// (null for a nil receiver) to toluaL_exception with the nil-index message.
		object o = null;

		try
		{
			// ToObject does no type check. The cast below throws if slot 1 holds some other type,
			// and a null receiver throws on the field read; both cases land in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GActionSpawn obj = (Fish.GActionSpawn)o;
			// The field value is pushed as is, giving one result.
			Fish.GAction ret = obj._one;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _one on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__two(System.IntPtr L)
	{
		object o = null;

		try
		{
			// The receiver is handled as in get__one, but the _two field is read instead.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GActionSpawn obj = (Fish.GActionSpawn)o;
			Fish.GAction ret = obj._two;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _two on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__one(System.IntPtr L)
	{
		object o = null;

		try
		{
			// The receiver is read into o first. Slot 2 must then hold a Fish.GAction, which
			// replaces the field; nothing is pushed, so the callback returns 0.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GActionSpawn obj = (Fish.GActionSpawn)o;
			Fish.GAction arg0 = (Fish.GAction)LuaInterface.ToLua.CheckObject<Fish.GAction>(L, 2);
			obj._one = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _one on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__two(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Mirrors set__one, assigning the _two field instead.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GActionSpawn obj = (Fish.GActionSpawn)o;
			Fish.GAction arg0 = (Fish.GAction)LuaInterface.ToLua.CheckObject<Fish.GAction>(L, 2);
			obj._two = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _two on a nil value");
		}
	}
}
