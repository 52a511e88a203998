/*
 * Exposes Fish.UIScrollRect to Lua as a subclass of UnityEngine.UI.ScrollRect, adding the
 * ListenScroll and UpdateSize methods, the scrollView and itemSize fields, equality and string
 * conversion. Register installs all of these in one BeginClass/EndClass block and must run before
 * Lua code uses the type. The method callbacks validate the argument count and types up front with
 * CheckArgsCount and CheckObject. The field accessors instead cast whatever ToObject returns and
 * let a failed cast or a nil access fall into the catch. The scrollView field points at a
 * Fish.UIScrollView, whose wrapper exposes the opposite scrollRect link.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

public class Fish_UIScrollRectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.UIScrollRect), typeof(ScrollRect), null);
		L.RegFunction("ListenScroll", new LuaCSFunction(Fish_UIScrollRectWrap.ListenScroll));
		L.RegFunction("UpdateSize", new LuaCSFunction(Fish_UIScrollRectWrap.UpdateSize));
		L.RegFunction("__eq", new LuaCSFunction(Fish_UIScrollRectWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("scrollView", new LuaCSFunction(Fish_UIScrollRectWrap.get_scrollView), new LuaCSFunction(Fish_UIScrollRectWrap.set_scrollView));
		L.RegVar("itemSize", new LuaCSFunction(Fish_UIScrollRectWrap.get_itemSize), new LuaCSFunction(Fish_UIScrollRectWrap.set_itemSize));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListenScroll(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.UIScrollRect uiscrollRect = (Fish.UIScrollRect)ToLua.CheckObject<Fish.UIScrollRect>(L, 1);
			// CheckDelegate turns the Lua function in argument 2 into a .NET Action, so invoking
			// the handler passed to ListenScroll runs Lua code.
			Action a = (Action)ToLua.CheckDelegate<Action>(L, 2);
			uiscrollRect.ListenScroll(a);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateSize(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Fish.UIScrollRect uiscrollRect = (Fish.UIScrollRect)ToLua.CheckObject<Fish.UIScrollRect>(L, 1);
			// CheckArgsCount demands exactly one value, the instance itself, so rect:UpdateSize(1)
			// is rejected before UpdateSize runs.
			uiscrollRect.UpdateSize();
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
			// Same Unity equality as the other wrappers: a destroyed component equals nil.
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
	private static int get_scrollView(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIScrollView scrollView = ((Fish.UIScrollRect)obj).scrollView;
			ToLua.Push(L, scrollView);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index scrollView on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_itemSize(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Vector2 itemSize = ((Fish.UIScrollRect)obj).itemSize;
			// itemSize is a Vector2 struct, so Lua receives a copy; editing it does not change the
			// component until it is assigned back through set_itemSize.
			ToLua.Push(L, itemSize);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemSize on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_scrollView(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIScrollRect uiscrollRect = (Fish.UIScrollRect)obj;
			// CheckObject rejects argument 2 unless it is a Fish.UIScrollView, and this happens
			// before the field is touched.
			Fish.UIScrollView scrollView = (Fish.UIScrollView)ToLua.CheckObject<Fish.UIScrollView>(L, 2);
			uiscrollRect.scrollView = scrollView;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index scrollView on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_itemSize(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.UIScrollRect uiscrollRect = (Fish.UIScrollRect)obj;
			// The whole Vector2 is read from argument 2 and stored in a single assignment.
			Vector2 itemSize = ToLua.ToVector2(L, 2);
			uiscrollRect.itemSize = itemSize;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemSize on a nil value");
		}
		return result;
	}
}
