/// <summary>
/// Exposes the Unity component Fish.ActivityTipsPointer to Lua through ToLua, so Lua scripts can
/// forward pointer down and up events to it, compare two instances, and read or write its title,
/// desc and autoHide members. Register must run against a LuaState to bind each static callback
/// under a Lua name. Lua calls those callbacks with arguments on the Lua stack. Each callback reads
/// its arguments from the stack, acts on the component, and returns how many values it pushed. Any
/// C# exception is turned into a Lua error.
/// </summary>
public class Fish_ActivityTipsPointerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming MonoBehaviour as the base class lets Lua find inherited members through the base
		// metatable; every registration until EndClass applies to this class.
		L.BeginClass(typeof(Fish.ActivityTipsPointer), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("OnPointerDown", OnPointerDown);
		L.RegFunction("OnPointerUp", OnPointerUp);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("title", get_title, set_title);
		L.RegVar("desc", get_desc, set_desc);
		L.RegVar("autoHide", get_autoHide, set_autoHide);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native-callable LuaCSFunction, which
	/// ahead-of-time compiled builds need before Lua can call back into it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerDown(System.IntPtr L)
	{
		try
		{
			// A Lua method call such as obj:OnPointerDown(e) passes self as argument 1 and the
			// event as argument 2, so exactly two are required.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Fish.ActivityTipsPointer obj = (Fish.ActivityTipsPointer)LuaInterface.ToLua.CheckObject<Fish.ActivityTipsPointer>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerDown(arg0);
			// Returning 0 tells Lua that no result values were pushed.
			return 0;
		}
		catch (System.Exception e)
		{
			// The exception is raised as a Lua error instead of escaping across the native
			// boundary.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerUp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Fish.ActivityTipsPointer obj = (Fish.ActivityTipsPointer)LuaInterface.ToLua.CheckObject<Fish.ActivityTipsPointer>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerUp(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used rather than CheckObject, so either side may be any object; the cast
			// to UnityEngine.Object makes == use Unity's equality, where a destroyed object
			// compares equal to nil.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_title(System.IntPtr L)
	{
		// o is declared outside the try so the handler can see whether self was nil and report the
		// indexing message instead of a bare exception.
		object o = null;

		try
		{
			// Argument 1 is the instance that Lua indexed; the property value itself is taken from
			// the component in the next lines.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.ActivityTipsPointer obj = (Fish.ActivityTipsPointer)o;
			string ret = obj.title;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index title on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_desc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.ActivityTipsPointer obj = (Fish.ActivityTipsPointer)o;
			string ret = obj.desc;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index desc on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_autoHide(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.ActivityTipsPointer obj = (Fish.ActivityTipsPointer)o;
			bool ret = obj.autoHide;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index autoHide on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_title(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.ActivityTipsPointer obj = (Fish.ActivityTipsPointer)o;
			// The new value comes from argument 2, with argument 1 being the instance; CheckString
			// raises a Lua error if that argument is not accepted as a string.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.title = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index title on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_desc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.ActivityTipsPointer obj = (Fish.ActivityTipsPointer)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.desc = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index desc on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_autoHide(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.ActivityTipsPointer obj = (Fish.ActivityTipsPointer)o;
			// luaL_checkboolean raises a Lua error if argument 2 is not accepted as a boolean.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.autoHide = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index autoHide on a nil value");
		}
	}
}
