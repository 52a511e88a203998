/// <summary>
/// Gives Lua scripts running under ToLua access to Fish.DockManager. Register declares the class
/// with MonoBehaviour as its base and binds a static AddDock call, the __eq and __tostring
/// metamethods, and getter/setter pairs for the static inst field, nine RectTransform array fields
/// and the refresh flag. Each callback reads its arguments from fixed Lua stack slots, calls into
/// DockManager, pushes any result, and returns how many values it pushed. Each callback except the
/// equality helper catches every exception and hands it to toluaL_exception, so failures reach the
/// Lua caller as Lua errors. Register has to run on a state before Lua code there can use these
/// names.
/// </summary>
public class Fish_DockManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing MonoBehaviour as the base type lets the Lua class fall back to members
		// registered for that base type, so only DockManager's own members are registered here.
		L.BeginClass(typeof(Fish.DockManager), typeof(UnityEngine.MonoBehaviour));
		// AddDock is bound with RegFunction and the C# side calls it statically, so Lua supplies
		// exactly six arguments and no receiver.
		L.RegFunction("AddDock", new LuaInterface.LuaCSFunction(AddDock));
		// Equality goes through UnityEngine.Object's overloaded ==. Two Lua handles for the same
		// component compare equal, and a destroyed component compares equal to null.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
        // inst is static: its getter ignores the stack, and its setter takes the new value from
        // slot 2.
        L.RegVar("inst", new LuaInterface.LuaCSFunction(get_inst), new LuaInterface.LuaCSFunction(set_inst));
        // Each array member is read and replaced as a whole RectTransform[]. Nothing here reads or
        // writes single elements.
        L.RegVar("leftEdge", new LuaInterface.LuaCSFunction(get_leftEdge), new LuaInterface.LuaCSFunction(set_leftEdge));
		L.RegVar("left", new LuaInterface.LuaCSFunction(get_left), new LuaInterface.LuaCSFunction(set_left));
		L.RegVar("leftNext", new LuaInterface.LuaCSFunction(get_leftNext), new LuaInterface.LuaCSFunction(set_leftNext));
		L.RegVar("rightEdge", new LuaInterface.LuaCSFunction(get_rightEdge), new LuaInterface.LuaCSFunction(set_rightEdge));
		L.RegVar("right", new LuaInterface.LuaCSFunction(get_right), new LuaInterface.LuaCSFunction(set_right));
		L.RegVar("rightNext", new LuaInterface.LuaCSFunction(get_rightNext), new LuaInterface.LuaCSFunction(set_rightNext));
		L.RegVar("top", new LuaInterface.LuaCSFunction(get_top), new LuaInterface.LuaCSFunction(set_top));
		L.RegVar("bottom", new LuaInterface.LuaCSFunction(get_bottom), new LuaInterface.LuaCSFunction(set_bottom));
		L.RegVar("bottomBig", new LuaInterface.LuaCSFunction(get_bottomBig), new LuaInterface.LuaCSFunction(set_bottomBig));
		L.RegVar("refresh", new LuaInterface.LuaCSFunction(get_refresh), new LuaInterface.LuaCSFunction(set_refresh));
		// Every RegFunction and RegVar call above must stay between BeginClass and EndClass to
		// land on this class.
		L.EndClass();
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddDock(System.IntPtr L)
	{
		try
		{
			// A call with any number of arguments other than six fails here, before any argument
			// is converted.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// Slot 3 must hold a Fish.Dock.Position, such as a constant from
			// Fish_Dock_PositionWrap or a value from its IntToEnum. Any other value makes
			// CheckObject throw.
			Fish.Dock.Position arg2 = (Fish.Dock.Position)LuaInterface.ToLua.CheckObject(L, 3, typeof(Fish.Dock.Position));
			// luaL_checknumber yields a double, and the cast truncates toward zero: 2.9 becomes 2
			// and -1.5 becomes -1.
			System.Int32 arg3 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			System.Boolean arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
			System.String arg5 = LuaInterface.ToLua.CheckString(L, 6);
			Fish.DockManager.AddDock(arg0, arg1, arg2, arg3, arg4, arg5);
			// AddDock pushes nothing back to Lua, so zero results are reported.
			return 0;
		}
		catch (System.Exception e)
		{
			// The caught exception becomes a Lua error. Returning the helper's result keeps the
			// callback's signature.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does not check types. A non-Unity object in either slot makes the cast
			// throw InvalidCastException, which the catch reports. A nil in a slot becomes null,
			// which the comparison accepts.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_inst(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.Push(L, Fish.DockManager.inst);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_leftEdge(System.IntPtr L)
	{
		// o is declared before try so that the catch can pass the receiver, possibly still null,
		// to toluaL_exception along with the nil-index message.
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Calling this on nil leaves o null. The cast of null succeeds, and the field access
			// throws NullReferenceException, so the catch sees o as null. A receiver of another
			// type fails at the cast instead.
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).leftEdge;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index leftEdge on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_left(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).left;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index left on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_leftNext(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).leftNext;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index leftNext on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rightEdge(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).rightEdge;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rightEdge on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_right(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).right;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index right on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rightNext(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).rightNext;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rightNext on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_top(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).top;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index top on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_bottom(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).bottom;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bottom on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_bottomBig(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform[] ret = ((Fish.DockManager)o).bottomBig;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bottomBig on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_refresh(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// refresh is a plain bool, so it is pushed directly with lua_pushboolean rather than
			// through ToLua.Push.
			System.Boolean ret = ((Fish.DockManager)o).refresh;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index refresh on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_inst(System.IntPtr L)
	{
		try
		{
			// CheckObject<DockManager> throws unless slot 2 holds a DockManager, so inst is only
			// replaced after a successful check.
			Fish.DockManager.inst = (Fish.DockManager)LuaInterface.ToLua.CheckObject<Fish.DockManager>(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_leftEdge(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The receiver is cast before slot 2 is read. A receiver of the wrong type therefore
			// fails before the new value is examined.
			Fish.DockManager obj = (Fish.DockManager)o;
			// The new array is converted and checked before the field is assigned. If that
			// conversion throws, leftEdge keeps its old value. The same order holds in every array
			// setter below.
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.leftEdge = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index leftEdge on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_left(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.left = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index left on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_leftNext(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.leftNext = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index leftNext on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rightEdge(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.rightEdge = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rightEdge on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_right(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.right = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index right on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rightNext(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.rightNext = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rightNext on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_top(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.top = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index top on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_bottom(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.bottom = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bottom on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_bottomBig(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			UnityEngine.RectTransform[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.RectTransform>(L, 2);
			obj.bottomBig = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bottomBig on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_refresh(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.DockManager obj = (Fish.DockManager)o;
			// luaL_checkboolean requires a boolean in slot 2, and refresh is only written after
			// that check passes.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.refresh = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index refresh on a nil value");
		}
	}
}
