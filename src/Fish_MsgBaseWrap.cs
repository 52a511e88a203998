/// <summary>
/// Bridges Fish.MsgBase to Lua with six typed readers (Bool, Int, Float, Double, Long, String) that
/// take a Newtonsoft JObject and a key, plus a static Convert that builds a MsgBase from a string
/// and a JObject. The readers are instance methods, so Lua calls them with colon syntax and the
/// receiver sits at stack index 1. Each reader picks an overload by argument count: three values
/// call the two-argument form, four pass the extra value as a third argument, and any other count
/// raises a Lua error. Every result goes back as one pushed value, and C# exceptions become Lua
/// errors.
/// </summary>
public class Fish_MsgBaseWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.MsgBase), typeof(object), null);
		L.RegFunction("Bool", new LuaInterface.LuaCSFunction(Bool));
		L.RegFunction("Int", new LuaInterface.LuaCSFunction(Int));
		L.RegFunction("Float", new LuaInterface.LuaCSFunction(Float));
		L.RegFunction("Double", new LuaInterface.LuaCSFunction(Double));
		L.RegFunction("Long", new LuaInterface.LuaCSFunction(Long));
		L.RegFunction("String", new LuaInterface.LuaCSFunction(String));
		L.RegFunction("Convert", new LuaInterface.LuaCSFunction(Convert));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_MsgBase));
		// __tostring routes Lua's tostring(msg) to the object's C# ToString through op_ToString.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateFish_MsgBase(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with nothing on the stack constructs. MsgBase.New() returns one object,
			// and MsgBase.New(x) raises the ctor error.
			if (count == 0)
			{
				Fish.MsgBase obj = new Fish.MsgBase();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.MsgBase.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Bool(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// msg:Bool(json, "key") places msg, json and "key" on the stack, so count is 3.
			// CheckObject and CheckString reject a slot of the wrong type, for example a Lua table
			// where the JObject belongs.
			if (count == 3)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				bool o = obj.Bool(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// luaL_checkboolean requires the fourth value to be a Lua boolean before the
				// three-argument overload runs. A number such as 1 does not pass as true.
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool o = obj.Bool(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				// A call with too few or too many values lands here. msg:Bool(json) has count 2
				// and msg:Bool(json, "k", true, 1) has count 5, and both raise this error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.MsgBase.Bool");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Int(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// The int result goes back through lua_pushinteger, so Lua sees a whole number.
				int o = obj.Int(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// The cast truncates the fourth value toward zero, so msg:Int(json, "gold", 2.5)
				// passes 2 to the three-argument overload.
				int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				int o = obj.Int(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.MsgBase.Int");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Float(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				float o = obj.Float(arg0, arg1);
				// lua_pushnumber widens the float result to a double. A float 0.1 therefore
				// arrives in Lua as 0.100000001490116..., not exactly 0.1.
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// The fourth value comes from Lua as a double and is narrowed to float before the
				// call.
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				float o = obj.Float(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.MsgBase.Float");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Double(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				double o = obj.Double(arg0, arg1);
				// The double result is pushed as is, without the float narrowing used by Float.
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				double o = obj.Double(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.MsgBase.Double");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Long(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				long o = obj.Long(arg0, arg1);
				// tolua_pushint64 and tolua_checkint64 carry the long as tolua's 64-bit integer
				// value rather than a plain Lua number. A result such as 9007199254740993 (2^53 +
				// 1) therefore keeps its last digit, which a double would round to
				// 9007199254740992.
				LuaInterface.LuaDLL.tolua_pushint64(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// The fourth value must be something tolua_checkint64 accepts as a 64-bit integer.
				long arg2 = LuaInterface.LuaDLL.tolua_checkint64(L, 4);
				long o = obj.Long(arg0, arg1, arg2);
				LuaInterface.LuaDLL.tolua_pushint64(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.MsgBase.Long");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int String(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				string o = obj.String(arg0, arg1);
				// lua_pushstring hands the C# string to Lua as a Lua string.
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Fish.MsgBase obj = (Fish.MsgBase)LuaInterface.ToLua.CheckObject<Fish.MsgBase>(L, 1);
				Newtonsoft.Json.Linq.JObject arg0 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// In the four-value form the extra value must also be a string. CheckString
				// rejects other types in slot 4.
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				string o = obj.String(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.MsgBase.String");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Convert(System.IntPtr L)
	{
		try
		{
			// Convert is static, so Lua calls it as MsgBase.Convert(name, json) with dot syntax
			// and no receiver at index 1. CheckArgsCount raises an error unless exactly two values
			// are present.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Newtonsoft.Json.Linq.JObject arg1 = (Newtonsoft.Json.Linq.JObject)LuaInterface.ToLua.CheckObject<Newtonsoft.Json.Linq.JObject>(L, 2);
			Fish.MsgBase o = Fish.MsgBase.Convert(arg0, arg1);
			// The object returned by Fish.MsgBase.Convert is pushed as the single result.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
