/*
 * Exposes the Unity component Fish.LoopFlashDntg to Lua with MonoBehaviour as its base type. It
 * registers the Run, Mask and Reset methods, Unity-aware equality, and getter/setter pairs for an
 * image array and two animation curves. Every method callback expects the component in stack slot
 * 1, so Lua calls them with a colon. Field accessors also read the component from slot 1, and
 * setters read the new value from slot 2. Failures become Lua errors through toluaL_exception, and
 * field accessors add a message naming the member.
 */
using System;

public class Fish_LoopFlashDntgWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.LoopFlashDntg), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Run", new LuaInterface.LuaCSFunction(Run));
		L.RegFunction("Mask", new LuaInterface.LuaCSFunction(Mask));
		L.RegFunction("Reset", new LuaInterface.LuaCSFunction(Reset));
		// __eq routes Lua == between two of these userdata values to op_Equality below.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("imgs", new LuaInterface.LuaCSFunction(get_imgs), new LuaInterface.LuaCSFunction(set_imgs));
		L.RegVar("curve1", new LuaInterface.LuaCSFunction(get_curve1), new LuaInterface.LuaCSFunction(set_curve1));
		L.RegVar("curve2", new LuaInterface.LuaCSFunction(get_curve2), new LuaInterface.LuaCSFunction(set_curve2));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Run(IntPtr L)
	{
		try
		{
			// The call takes three slots: the component, an int and a bool. The float that Run
			// returns is pushed back as a Lua number, hence the return of 1.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Fish.LoopFlashDntg obj = (Fish.LoopFlashDntg)LuaInterface.ToLua.CheckObject<Fish.LoopFlashDntg>(L, 1);
			// The cast to int drops any fraction, so 2.6 becomes 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			float o = obj.Run(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Mask(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.LoopFlashDntg obj = (Fish.LoopFlashDntg)LuaInterface.ToLua.CheckObject<Fish.LoopFlashDntg>(L, 1);
			obj.Mask();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.LoopFlashDntg obj = (Fish.LoopFlashDntg)LuaInterface.ToLua.CheckObject<Fish.LoopFlashDntg>(L, 1);
			obj.Reset();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both sides are cast to UnityEngine.Object so the comparison uses Unity's overloaded
			// ==, under which a destroyed object compares equal to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_imgs(IntPtr L)
	{
		// obj stays visible to the catch so toluaL_exception can receive it together with the
		// nil-index message when slot 1 is nil.
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LoopFlashDntg o = (Fish.LoopFlashDntg)obj;
			UnityEngine.UI.Image[] ret = o.imgs;
			// The array goes through ToLua.Push, whereas the single curves below use PushObject.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index imgs on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_curve1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LoopFlashDntg o = (Fish.LoopFlashDntg)obj;
			UnityEngine.AnimationCurve ret = o.curve1;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index curve1 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_curve2(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LoopFlashDntg o = (Fish.LoopFlashDntg)obj;
			UnityEngine.AnimationCurve ret = o.curve2;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index curve2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_imgs(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LoopFlashDntg o = (Fish.LoopFlashDntg)obj;
			// CheckObjectArray converts slot 2 into an Image array before the field is replaced,
			// so a failed conversion leaves imgs unchanged.
			UnityEngine.UI.Image[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.UI.Image>(L, 2);
			o.imgs = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index imgs on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_curve1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LoopFlashDntg o = (Fish.LoopFlashDntg)obj;
			// The curve is read from slot 2 and cast before the assignment, so a failing check or
			// cast leaves curve1 as it was.
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)LuaInterface.ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			o.curve1 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index curve1 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_curve2(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.LoopFlashDntg o = (Fish.LoopFlashDntg)obj;
			// curve2 follows the same order: read and check the value, then assign, so a failed
			// call never changes the field.
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)LuaInterface.ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			o.curve2 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index curve2 on a nil value");
		}
	}
}
