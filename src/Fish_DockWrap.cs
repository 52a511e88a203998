/// <summary>
/// Gives Lua scripts running under ToLua access to Fish.Dock, following the same stack-slot and
/// exception-to-Lua-error pattern as the DockManager binding. Register binds CompareTo, an
/// overloaded Show, Hide, the __eq and __tostring metamethods, and getter/setter pairs for
/// bundleName, prefabName, pos, order and visible. Show chooses its C# overload by counting the Lua
/// arguments.
/// </summary>
public class Fish_DockWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.Dock), typeof(UnityEngine.MonoBehaviour));
		// CompareTo, Show and Hide are instance methods, so Lua calls them with the dock in slot
		// 1.
		L.RegFunction("CompareTo", new LuaInterface.LuaCSFunction(CompareTo));
		L.RegFunction("Show", new LuaInterface.LuaCSFunction(Show));
		L.RegFunction("Hide", new LuaInterface.LuaCSFunction(Hide));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
        L.RegVar("bundleName", new LuaInterface.LuaCSFunction(get_bundleName), new LuaInterface.LuaCSFunction(set_bundleName));
        L.RegVar("prefabName", new LuaInterface.LuaCSFunction(get_prefabName), new LuaInterface.LuaCSFunction(set_prefabName));
        L.RegVar("pos", new LuaInterface.LuaCSFunction(get_pos), new LuaInterface.LuaCSFunction(set_pos));
        L.RegVar("order", new LuaInterface.LuaCSFunction(get_order), new LuaInterface.LuaCSFunction(set_order));
        L.RegVar("visible", new LuaInterface.LuaCSFunction(get_visible), new LuaInterface.LuaCSFunction(set_visible));
        L.EndClass();
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CompareTo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Fish.Dock obj = (Fish.Dock)LuaInterface.ToLua.CheckObject<Fish.Dock>(L, 1);
			// ToVarObject accepts any Lua value in slot 2, so Dock.CompareTo alone decides how a
			// non-Dock argument is treated.
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
			int o = obj.CompareTo(arg0);
			// The comparison result is pushed as a Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Show(System.IntPtr L)
	{
		try
		{
			// The stack count includes the receiver. dock:Show() gives 1 and selects Show(), while
			// dock:Show(parent) gives 2 and selects Show(Transform).
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				Fish.Dock obj = (Fish.Dock)LuaInterface.ToLua.CheckObject<Fish.Dock>(L, 1);
				obj.Show();
				return 0;
			}
			else if (count == 2)
			{
				Fish.Dock obj = (Fish.Dock)LuaInterface.ToLua.CheckObject<Fish.Dock>(L, 1);
				// Slot 2 must be a Transform. A value of any other type raises an error rather
				// than falling back to the one-argument overload.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				obj.Show(arg0);
				return 0;
			}
			// Any other count falls through to here. For example, dock:Show(a, b) has a count of
			// 3.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.Dock.Show");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Hide(System.IntPtr L)
	{
		try
		{
			// Hide takes only the receiver. Extra arguments fail the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.Dock obj = (Fish.Dock)LuaInterface.ToLua.CheckObject<Fish.Dock>(L, 1);
			obj.Hide();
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
	static int get_bundleName(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.String ret = ((Fish.Dock)o).bundleName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bundleName on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_prefabName(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.String ret = ((Fish.Dock)o).prefabName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index prefabName on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_pos(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// pos is pushed as an enum value, the same form that set_pos and DockManager.AddDock
			// accept back.
			Fish.Dock.Position ret = ((Fish.Dock)o).pos;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index pos on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_order(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// order is pushed as a Lua integer.
			int ret = ((Fish.Dock)o).order;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index order on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_visible(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			bool ret = ((Fish.Dock)o).visible;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index visible on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_bundleName(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Dock obj = (Fish.Dock)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.bundleName = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bundleName on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_prefabName(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Dock obj = (Fish.Dock)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.prefabName = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index prefabName on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_pos(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Dock obj = (Fish.Dock)o;
			// Slot 2 must already be a Fish.Dock.Position. A plain Lua number has to go through
			// Position.IntToEnum first.
			Fish.Dock.Position arg0 = (Fish.Dock.Position)LuaInterface.ToLua.CheckObject(L, 2, typeof(Fish.Dock.Position));
			obj.pos = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index pos on a nil value");
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_order(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Dock obj = (Fish.Dock)o;
			// Fractional numbers are truncated toward zero before assignment: 3.7 stores 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.order = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index order on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_visible(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Dock obj = (Fish.Dock)o;
			// visible is only written after luaL_checkboolean confirms slot 2 is a boolean.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.visible = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index visible on a nil value");
		}
	}
}
