/*
 * Exposes Fish.UIPopupProperty to Lua through the tolua binding layer as a MonoBehaviour subclass
 * with read-write order, depth and nodeName fields, plus equality and string conversion. Register
 * must run against the LuaState before any Lua script uses the type, and it records every callback
 * between BeginClass and EndClass. Each callback follows the Lua C-function convention: it reads
 * its arguments from the stack, pushes its results and returns how many it pushed. A .NET
 * exception inside a callback is caught and handed to toluaL_exception, which turns it into a Lua
 * error.
 */
using System;
using LuaInterface;

public class Fish_UIPopupPropertyWrap
{
	public static void Register(LuaState L)
	{
		// Passing MonoBehaviour as the base type registers the class as its subclass on the Lua
		// side.
		L.BeginClass(typeof(Fish.UIPopupProperty), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("__eq", new LuaCSFunction(Fish_UIPopupPropertyWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pair binds a getter and a setter, so a Lua read such as p.order calls
		// get_order and an assignment calls set_order.
		L.RegVar("order", new LuaCSFunction(Fish_UIPopupPropertyWrap.get_order), new LuaCSFunction(Fish_UIPopupPropertyWrap.set_order));
		L.RegVar("depth", new LuaCSFunction(Fish_UIPopupPropertyWrap.get_depth), new LuaCSFunction(Fish_UIPopupPropertyWrap.set_depth));
		L.RegVar("nodeName", new LuaCSFunction(Fish_UIPopupPropertyWrap.get_nodeName), new LuaCSFunction(Fish_UIPopupPropertyWrap.set_nodeName));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed component compares
			// equal to null instead of being judged only by reference; an argument that is not a
			// Unity object fails the cast and becomes a Lua error.
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_order(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// If argument 1 is nil, the cast yields null and the field read throws, which the
			// catch reports with the nil-index message; the float is widened to double, so 0.1f
			// shows in Lua as 0.100000001490116.
			float order = ((Fish.UIPopupProperty)obj).order;
			LuaDLL.lua_pushnumber(L, (double)order);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index order on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_depth(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float depth = ((Fish.UIPopupProperty)obj).depth;
			LuaDLL.lua_pushnumber(L, (double)depth);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index depth on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nodeName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string nodeName = ((Fish.UIPopupProperty)obj).nodeName;
			LuaDLL.lua_pushstring(L, nodeName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nodeName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_order(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIPopupProperty uipopupProperty = (Fish.UIPopupProperty)obj;
			// luaL_checknumber raises a Lua error when argument 2 is not a number, and the double
			// is then narrowed to float, so 0.1 set from Lua reads back as about 0.1000000015.
			float order = (float)LuaDLL.luaL_checknumber(L, 2);
			uipopupProperty.order = order;
			// Setters push nothing, so they report zero results.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index order on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_depth(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIPopupProperty uipopupProperty = (Fish.UIPopupProperty)obj;
			float depth = (float)LuaDLL.luaL_checknumber(L, 2);
			uipopupProperty.depth = depth;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index depth on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nodeName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIPopupProperty uipopupProperty = (Fish.UIPopupProperty)obj;
			// The string is checked before the assignment, so a rejected argument leaves nodeName
			// unchanged.
			string nodeName = ToLua.CheckString(L, 2);
			uipopupProperty.nodeName = nodeName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nodeName on a nil value");
		}
		return result;
	}
}
