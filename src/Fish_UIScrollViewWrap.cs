/*
 * Exposes Fish.UIScrollView to Lua as a MonoBehaviour subclass. It provides item access (GetItem,
 * Copy, Load), list control (ListenScroll, Clear, AnimListX), the horizontal and scrollRect
 * fields, and a read-only itemCount. Clear and Load accept more than one argument count and choose
 * the C# call from lua_gettop, filling in a default when the last argument is left out: false for
 * Clear and -1 for Load's depth. Methods that return a GameObject push it with PushSealed and
 * report one result, while void methods and setters report zero. Exceptions raised by the
 * component are caught and raised again as Lua errors, so a failing call shows up in the calling
 * script.
 */
using System;
using LuaInterface;
using UnityEngine;

public class Fish_UIScrollViewWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.UIScrollView), typeof(MonoBehaviour), null);
		L.RegFunction("GetItem", new LuaCSFunction(Fish_UIScrollViewWrap.GetItem));
		L.RegFunction("ListenScroll", new LuaCSFunction(Fish_UIScrollViewWrap.ListenScroll));
		L.RegFunction("Clear", new LuaCSFunction(Fish_UIScrollViewWrap.Clear));
		L.RegFunction("Copy", new LuaCSFunction(Fish_UIScrollViewWrap.Copy));
		L.RegFunction("Load", new LuaCSFunction(Fish_UIScrollViewWrap.Load));
		L.RegFunction("AnimListX", new LuaCSFunction(Fish_UIScrollViewWrap.AnimListX));
		L.RegFunction("__eq", new LuaCSFunction(Fish_UIScrollViewWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("horizontal", new LuaCSFunction(Fish_UIScrollViewWrap.get_horizontal), new LuaCSFunction(Fish_UIScrollViewWrap.set_horizontal));
		L.RegVar("scrollRect", new LuaCSFunction(Fish_UIScrollViewWrap.get_scrollRect), new LuaCSFunction(Fish_UIScrollViewWrap.set_scrollRect));
		// itemCount gets a getter and a null setter, so Lua can read it but no assignment callback
		// is registered.
		L.RegVar("itemCount", new LuaCSFunction(Fish_UIScrollViewWrap.get_itemCount), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetItem(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.UIScrollView uiscrollView = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 1);
			// The int cast truncates the Lua number toward zero, so 2.9 becomes 2 and -0.5 becomes
			// 0; no range check happens here, so range handling is left to GetItem.
			int index = (int)LuaDLL.luaL_checknumber(L, 2);
			GameObject go = uiscrollView.GetItem(index);
			// GameObject is sealed, so PushSealed pushes it as exactly GameObject without looking
			// for a subclass.
			ToLua.PushSealed<GameObject>(L, go);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListenScroll(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.UIScrollView uiscrollView = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 1);
			Action a = (Action)ToLua.CheckDelegate<Action>(L, 2);
			uiscrollView.ListenScroll(a);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop counts every stack value, including the instance, so view:Clear() gives 1
			// and view:Clear(true) gives 2.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				Fish.UIScrollView uiscrollView = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 1);
				// When the flag is omitted, Clear runs with false.
				uiscrollView.Clear(false);
				result = 0;
			}
			else if (num == 2)
			{
				Fish.UIScrollView uiscrollView2 = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 1);
				bool b = LuaDLL.luaL_checkboolean(L, 2);
				uiscrollView2.Clear(b);
				result = 0;
			}
			else
			{
				// Any other count, such as view:Clear(true, 1) with 3 values, raises a Lua error
				// that names the method.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.UIScrollView.Clear");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Copy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.UIScrollView uiscrollView = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 1);
			// The index is truncated the same way as in GetItem, so 1.7 copies index 1.
			int index = (int)LuaDLL.luaL_checknumber(L, 2);
			GameObject go = uiscrollView.Copy(index);
			ToLua.PushSealed<GameObject>(L, go);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Load(IntPtr L)
	{
		int result;
		try
		{
			// These counts include self: view:Load("a", "b") is 3 values and view:Load("a", "b",
			// 5) is 4.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				Fish.UIScrollView uiscrollView = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 1);
				string path = ToLua.CheckString(L, 2);
				string prefabPath = ToLua.CheckString(L, 3);
				// An omitted depth is passed to Load as -1.
				GameObject go = uiscrollView.Load(path, prefabPath, -1);
				ToLua.PushSealed<GameObject>(L, go);
				result = 1;
			}
			else if (num == 4)
			{
				Fish.UIScrollView uiscrollView2 = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 1);
				string path2 = ToLua.CheckString(L, 2);
				string prefabPath2 = ToLua.CheckString(L, 3);
				// The depth is truncated toward zero, so 2.5 becomes 2.
				int depth = (int)LuaDLL.luaL_checknumber(L, 4);
				GameObject go2 = uiscrollView2.Load(path2, prefabPath2, depth);
				ToLua.PushSealed<GameObject>(L, go2);
				result = 1;
			}
			else
			{
				// Calls with fewer than 2 or more than 3 real arguments end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.UIScrollView.Load");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AnimListX(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.UIScrollView uiscrollView = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 1);
			// The target X is narrowed from double to float before AnimListX runs, and nothing is
			// returned to Lua.
			float targetX = (float)LuaDLL.luaL_checknumber(L, 2);
			uiscrollView.AnimListX(targetX);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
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
			// Unity's overloaded == again, so a destroyed view compares equal to nil.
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
	private static int get_horizontal(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool horizontal = ((Fish.UIScrollView)obj).horizontal;
			LuaDLL.lua_pushboolean(L, horizontal);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index horizontal on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scrollRect(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIScrollRect scrollRect = ((Fish.UIScrollView)obj).scrollRect;
			ToLua.Push(L, scrollRect);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index scrollRect on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_itemCount(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int itemCount = ((Fish.UIScrollView)obj).itemCount;
			// itemCount is pushed as a Lua integer rather than a float number.
			LuaDLL.lua_pushinteger(L, itemCount);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemCount on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_horizontal(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIScrollView uiscrollView = (Fish.UIScrollView)obj;
			// luaL_checkboolean raises a Lua error unless argument 2 is a boolean, and this
			// happens before the field is written.
			bool flag = LuaDLL.luaL_checkboolean(L, 2);
			uiscrollView.horizontal = flag;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index horizontal on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_scrollRect(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIScrollView uiscrollView = (Fish.UIScrollView)obj;
			// Only this side of the link is assigned: setting the view's scrollRect does not
			// update that rect's scrollView field.
			Fish.UIScrollRect scrollRect = (Fish.UIScrollRect)ToLua.CheckObject<Fish.UIScrollRect>(L, 2);
			uiscrollView.scrollRect = scrollRect;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index scrollRect on a nil value");
		}
		return result;
	}
}
