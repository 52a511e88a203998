// Small working replacement for tolua's ToLua, written from its callers (the *Wrap files): values go to Lua
// as nil/boolean/number/string, structs as tables of their public fields, every other object (enums too) as
// a userdata of its class; and back, with the checks throwing LuaException ("bad argument #n ...").
using System;
using System.Reflection;
using UnityEngine;
using static LuaInterface.LuaDLL;

namespace LuaInterface
{
    public static class ToLua
    {
        public static void Push(IntPtr L, object o)
        {
            switch (o)
            {
                case null: lua_pushnil(L); return;
                case string s: lua_pushstring(L, s); return;
                case bool b: lua_pushboolean(L, b); return;
                case char c: lua_pushnumber(L, c); return;
                case LuaBaseRef r: lua_rawgeti(L, LUA_REGISTRYINDEX, r.reference); return;
                case Enum _: LuaState.Get(L).PushObject(L, o); return;
            }
            Type t = o.GetType();
            // long values become doubles here as well, whereas tolua pushes them as its int64
            // userdata.
            if (t.IsPrimitive && o is IConvertible n) lua_pushnumber(L, n.ToDouble(null));
            else if (t.IsValueType && Fields(t).Length > 0) PushStruct(L, o);
            else LuaState.Get(L).PushObject(L, o);
        }

        public static void PushObject(IntPtr L, object o) => Push(L, o);
        public static void PushSealed<T>(IntPtr L, T o) => Push(L, o);
        public static void PushValue<T>(IntPtr L, T v) where T : struct => Push(L, v);

        static FieldInfo[] Fields(Type t) => t.GetFields(BindingFlags.Public | BindingFlags.Instance);

        static void PushStruct(IntPtr L, object v)
        {
            FieldInfo[] fs = Fields(v.GetType());
            lua_createtable(L, 0, fs.Length);
            foreach (FieldInfo f in fs)
            {
                lua_pushstring(L, f.Name);
                Push(L, f.GetValue(v));
                lua_rawset(L, -3);
            }
        }

        public static object ToObject(IntPtr L, int pos) => LuaState.Get(L).ToObject(L, pos);

        public static object ToVarObject(IntPtr L, int pos)
        {
            switch (lua_type(L, pos))
            {
                case LUA_TBOOLEAN: return lua_toboolean(L, pos);
                case LUA_TNUMBER: return lua_tonumber(L, pos);
                case LUA_TSTRING: return lua_tostring(L, pos);
                case LUA_TTABLE: return new LuaTable(L, pos);
                case LUA_TFUNCTION: return new LuaFunction(L, pos);
                case LUA_TUSERDATA: return ToObject(L, pos);
                default: return null;
            }
        }

        public static string ToString(IntPtr L, int pos) => lua_tostring(L, pos);

        // Converts the Lua value at pos to type t; make = false only tells whether it could.
        internal static bool TryTo(IntPtr L, int pos, Type t, bool make, out object v)
        {
            pos = abs_index(L, pos);
            v = null;
            int lt = lua_type(L, pos);
            Type u = Nullable.GetUnderlyingType(t);
            if (lt <= LUA_TNIL) return !t.IsValueType || u != null;
            t = u ?? t;
            if (t == typeof(object)) { v = make ? ToVarObject(L, pos) : null; return true; }
            switch (lt)
            {
                case LUA_TNUMBER:
                    double d = lua_tonumber(L, pos);
                    if (t == typeof(string)) v = lua_tostring(L, pos);
                    else if (t.IsEnum) v = Enum.ToObject(t, (long)d);
                    else if (t == typeof(float) || t == typeof(double)) v = Convert.ChangeType(d, t);
                    else if (t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr) && t != typeof(UIntPtr)) v = Convert.ChangeType(Math.Truncate(d), t);
                    else return false;
                    return true;
                case LUA_TSTRING:
                    if (t == typeof(string)) v = lua_tostring(L, pos);
                    else if (t == typeof(char[])) v = lua_tostring(L, pos).ToCharArray();
                    else return false;
                    return true;
                case LUA_TBOOLEAN:
                    v = lua_toboolean(L, pos);
                    return t == typeof(bool);
                case LUA_TUSERDATA:
                    v = ToObject(L, pos);
                    return v != null && t.IsInstanceOfType(v);
                case LUA_TFUNCTION:
                    if (t == typeof(LuaFunction)) v = make ? new LuaFunction(L, pos) : null;
                    else if (typeof(Delegate).IsAssignableFrom(t)) v = make ? LuaDelegate.Create(t, new LuaFunction(L, pos)) : null;
                    else return false;
                    return true;
                case LUA_TTABLE:
                    if (t == typeof(LuaTable)) { v = make ? new LuaTable(L, pos) : null; return true; }
                    if (t.IsArray) return TryArray(L, pos, t.GetElementType(), make, out v);
                    if (t.IsValueType && !t.IsPrimitive && !t.IsEnum) return TryStruct(L, pos, t, make, out v);
                    return false;
            }
            return false;
        }

        static bool TryArray(IntPtr L, int pos, Type elem, bool make, out object v)
        {
            int n = (int)lua_objlen(L, pos);
            Array a = Array.CreateInstance(elem, n);
            v = a;
            for (int i = 0; i < n; i++)
            {
                lua_rawgeti(L, pos, i + 1);
                bool ok = TryTo(L, -1, elem, make, out object e);
                lua_pop(L, 1);
                if (!ok) return false;
                if (make) a.SetValue(e, i);
            }
            return true;
        }

        static bool TryStruct(IntPtr L, int pos, Type t, bool make, out object v)
        {
            v = Activator.CreateInstance(t);
            foreach (FieldInfo f in Fields(t))
            {
                lua_pushstring(L, f.Name);
                lua_rawget(L, pos);
                bool ok = TryTo(L, -1, f.FieldType, make, out object fv);
                bool nil = lua_isnil(L, -1);
                lua_pop(L, 1);
                if (!ok) return false;
                if (!nil && make) f.SetValue(v, fv);
            }
            return true;
        }

        internal static bool Is(IntPtr L, int pos, Type t) => TryTo(L, pos, t, false, out _);

        public static object CheckObject(IntPtr L, int pos, Type t)
        {
            if (!TryTo(L, pos, t, true, out object v))
                throw new LuaException($"bad argument #{pos} ({t.FullName} expected, got {luaL_typename(L, pos)})");
            return v;
        }

        public static object CheckObject<T>(IntPtr L, int pos) => CheckObject(L, pos, typeof(T));
        public static string CheckString(IntPtr L, int pos) => (string)CheckObject(L, pos, typeof(string));
        public static char[] CheckCharBuffer(IntPtr L, int pos) => (char[])CheckObject(L, pos, typeof(char[]));
        public static Delegate CheckDelegate<T>(IntPtr L, int pos) => (Delegate)CheckObject(L, pos, typeof(T));
        public static T[] CheckObjectArray<T>(IntPtr L, int pos) => (T[])CheckObject(L, pos, typeof(T[]));
        public static T[] CheckStructArray<T>(IntPtr L, int pos) => (T[])CheckObject(L, pos, typeof(T[]));
        public static T[] ToNumberArray<T>(IntPtr L, int pos) => (T[])CheckObject(L, pos, typeof(T[]));
        public static Color ToColor(IntPtr L, int pos) => (Color)CheckObject(L, pos, typeof(Color));
        public static Vector2 ToVector2(IntPtr L, int pos) => (Vector2)CheckObject(L, pos, typeof(Vector2));
        public static Vector4 ToVector4(IntPtr L, int pos) => (Vector4)CheckObject(L, pos, typeof(Vector4));

        public static T[] CheckParamsObject<T>(IntPtr L, int pos, int count)
        {
            T[] a = new T[Math.Max(count, 0)];
            for (int i = 0; i < a.Length; i++) a[i] = (T)CheckObject(L, pos + i, typeof(T));
            return a;
        }

        public static string[] CheckParamsString(IntPtr L, int pos, int count) => CheckParamsObject<string>(L, pos, count);

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = lua_gettop(L);
            if (n != count) throw new LuaException($"no overload for method takes '{n}' arguments");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            lua_pushstring(L, o != null ? o.ToString() : luaL_typename(L, 1));
            return 1;
        }
    }

    // A Lua function behind a C# delegate of the shapes the wraps ask for (void, up to 3 arguments).
    sealed class LuaDelegate
    {
        readonly LuaFunction f;
        LuaDelegate(LuaFunction f) { this.f = f; }
        public void Call0() => f.Call();
        public void Call1<A>(A a) => f.Call(a);
        public void Call2<A, B>(A a, B b) => f.Call(a, b);
        public void Call3<A, B, C>(A a, B b, C c) => f.Call(a, b, c);

        internal static Delegate Create(Type t, LuaFunction f)
        {
            MethodInfo inv = t.GetMethod("Invoke");
            ParameterInfo[] ps = inv.GetParameters();
            if (inv.ReturnType != typeof(void) || ps.Length > 3) throw new LuaException("delegate type not supported: " + t);
            MethodInfo m = typeof(LuaDelegate).GetMethod("Call" + ps.Length);
            if (ps.Length > 0) m = m.MakeGenericMethod(Array.ConvertAll(ps, p => p.ParameterType));
            return Delegate.CreateDelegate(t, new LuaDelegate(f), m);
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos);
        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos) =>
            TypeTraits<T1>.Check(L, pos) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2);
        public static bool CheckEnumType(Type t, IntPtr L, int pos) => ToLua.ToObject(L, pos)?.GetType() == t;
    }

    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check = (L, pos) => ToLua.Is(L, pos, typeof(T));
    }

    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push = (L, v) => ToLua.Push(L, v);
        public static Func<IntPtr, int, T> Check = (L, pos) => (T)ToLua.CheckObject(L, pos, typeof(T));
    }
}
