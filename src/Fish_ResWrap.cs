/*
 * Exposes the static members of Fish.Res to Lua scripts through tolua. Register opens a class
 * table for Fish.Res, binds each static callback under a Lua name, adds three numeric constants
 * and closes the table. Each callback reads its arguments from the Lua stack and checks their
 * count and types. It then forwards the call to Fish.Res, pushes any result, and returns how many
 * values it pushed. Exceptions are caught and handed to Lua as errors through toluaL_exception.
 */
using System;
using LuaInterface;
using System.Collections.Generic;

public class Fish_ResWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegConstant call below must sit between BeginClass and EndClass so
		// that it lands in the Fish.Res table.
		L.BeginClass(typeof(Fish.Res), typeof(System.Object));
		L.RegFunction("GetPersistentFilePath", GetPersistentFilePath);
		L.RegFunction("GetStreamingAssetsFilePath", GetStreamingAssetsFilePath);
		L.RegFunction("ResetManifest", ResetManifest);
		L.RegFunction("SyncManifest", SyncManifest);
		L.RegFunction("SyncAssetBundle", SyncAssetBundle);
		L.RegFunction("CheckGroups", CheckGroups);
		L.RegFunction("SyncGroups", SyncGroups);
		L.RegFunction("GetFileMD5FromPersistentDataPath", GetFileMD5FromPersistentDataPath);
		L.RegFunction("UpdateMD5ForPersistentDataPath", UpdateMD5ForPersistentDataPath);
		L.RegFunction("GetFileMD5FromStreamingAssets", GetFileMD5FromStreamingAssets);
		L.RegFunction("CleanOldResource", CleanOldResource);
		L.RegFunction("New", _CreateFish_Res);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Lua numbers are doubles, so the constants are registered as double, and Lua sees them as
		// 0, 1 and 2.
		L.RegConstant("FILE_STATE_INIT", (double)0);
		L.RegConstant("FILE_STATE_SYNC", (double)1);
		L.RegConstant("FILE_STATE_READY", (double)2);
		L.EndClass();
	}
	
	/// <summary>
	/// The attribute marks this static method as a callback that native Lua code invokes, which
	/// ahead-of-time compiled targets require.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFish_Res(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object, so Fish.Res.New(1) raises a Lua
			// error instead.
			if (count == 0)
			{
				Fish.Res obj = new Fish.Res();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Res.New");
			}
		}
		catch(Exception e)
		{
			// The managed exception is turned into a Lua error, and its return value is returned
			// straight to Lua.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPersistentFilePath(IntPtr L)
	{
		try
		{
			// Exactly one argument is required, and index 1 must be a string, or a Lua error is
			// raised before Fish.Res is called.
			ToLua.CheckArgsCount(L, 1);
			string a1 = ToLua.CheckString(L, 1);
			string o = Fish.Res.GetPersistentFilePath(a1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetStreamingAssetsFilePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string a1 = ToLua.CheckString(L, 1);
			string o = Fish.Res.GetStreamingAssetsFilePath(a1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetManifest(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			Fish.Res.ResetManifest();
			// Zero is returned because nothing was pushed onto the stack.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SyncManifest(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The Lua function at index 1 is converted into an Action<bool> delegate, so Fish.Res
			// can invoke it later from C#.
			System.Action<System.Boolean> a1 = (System.Action<System.Boolean>)ToLua.CheckDelegate<System.Action<System.Boolean>>(L, 1);
			Fish.Res.SyncManifest(a1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SyncAssetBundle(IntPtr L)
	{
		try
		{
			// There is no CheckArgsCount here because the number of group names varies, so the
			// stack height is read instead.
			int count = LuaDLL.lua_gettop(L);
			System.Action<System.Single> _onProgress = (System.Action<System.Single>)ToLua.CheckDelegate<System.Action<System.Single>>(L, 1);
			System.Action<System.Boolean> _onFinish = (System.Action<System.Boolean>)ToLua.CheckDelegate<System.Action<System.Boolean>>(L, 2);
			// The arguments after the two callbacks become the group names. With 5 arguments,
			// count - 2 = 3 strings are read from indices 3 to 5. With exactly 2 arguments, the
			// array is empty.
			System.String[] _groups = ToLua.CheckParamsString(L, 3, count - 2);
			System.Int32 o = Fish.Res.SyncAssetBundle(_onProgress, _onFinish, _groups);
			// The Int32 result is pushed as a Lua integer, and 1 tells Lua that one value is
			// returned.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckGroups(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Index 1 must hold a List<Fish.Res.FileInfo> object, which is type-checked here. The
			// group names start at index 2, so 3 arguments give count - 1 = 2 names.
			System.Collections.Generic.List<Fish.Res.FileInfo> a1 = (System.Collections.Generic.List<Fish.Res.FileInfo>)ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Fish.Res.FileInfo>));
			System.String[] _groups = ToLua.CheckParamsString(L, 2, count - 1);
			System.Int32 o = Fish.Res.CheckGroups(a1, _groups);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SyncGroups(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			System.Action<System.Single> _onProgress = (System.Action<System.Single>)ToLua.CheckDelegate<System.Action<System.Single>>(L, 1);
			System.Action<System.Boolean> _onFinish = (System.Action<System.Boolean>)ToLua.CheckDelegate<System.Action<System.Boolean>>(L, 2);
			// The argument layout matches SyncAssetBundle: two callbacks followed by any number of
			// group-name strings.
			System.String[] _groups = ToLua.CheckParamsString(L, 3, count - 2);
			System.Int32 o = Fish.Res.SyncGroups(_onProgress, _onFinish, _groups);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFileMD5FromPersistentDataPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string a1 = ToLua.CheckString(L, 1);
			string o = Fish.Res.GetFileMD5FromPersistentDataPath(a1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateMD5ForPersistentDataPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string a1 = ToLua.CheckString(L, 1);
			string o = Fish.Res.UpdateMD5ForPersistentDataPath(a1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFileMD5FromStreamingAssets(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string a1 = ToLua.CheckString(L, 1);
			string o = Fish.Res.GetFileMD5FromStreamingAssets(a1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanOldResource(IntPtr L)
	{
		try
		{
			// No arguments are accepted, and zero results are returned.
			ToLua.CheckArgsCount(L, 0);
			Fish.Res.CleanOldResource();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
