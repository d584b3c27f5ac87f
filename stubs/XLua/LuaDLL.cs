// Stand-in for xLua's native binding (XLua.LuaDLL.Lua): the Lua API calls the generated wrappers make,
// handed on to KeraLua. No call here raises a Lua error: C# functions are entered through a trampoline.
using System;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8
    }
}

namespace XLua.LuaDLL
{
    public static class Lua
    {
        // KeraLua wrappers by state pointer (coroutine threads included), all reading strings as UTF-8.
        static readonly Dictionary<IntPtr, KeraLua.Lua> states = new Dictionary<IntPtr, KeraLua.Lua>();
        // Raw entry points handed to Lua; kept here so the GC never collects a delegate Lua still calls.
        static readonly Dictionary<lua_CSFunction, KeraLua.LuaFunction> raws = new Dictionary<lua_CSFunction, KeraLua.LuaFunction>();
        // The error a C# function reported through luaL_error, raised on the Lua side once it returns.
        [ThreadStatic] static string pendingError;

        internal static KeraLua.Lua S(IntPtr L)
        {
            lock (states)
            {
                if (!states.TryGetValue(L, out var s))
                {
                    s = KeraLua.Lua.FromIntPtr(L);
                    s.Encoding = Encoding.UTF8;
                    states[L] = s;
                }
                return s;
            }
        }

        internal static void AddState(KeraLua.Lua s)
        {
            s.Encoding = Encoding.UTF8;
            lock (states) states[s.Handle] = s;
        }

        internal static void RemoveState(KeraLua.Lua main)
        {
            lock (states)
                foreach (var k in new List<IntPtr>(states.Keys))
                    if (states[k].MainThread == main) states.Remove(k);
        }

        /// <summary>
        /// Pushes f as a Lua function. The raw C function never raises: it returns the error sentinel and
        /// the message, and the Lua closure around it (the translator's wrap helper) calls error(msg, 0).
        /// </summary>
        internal static void PushCSFunction(IntPtr L, lua_CSFunction f, bool wrap = true)
        {
            KeraLua.LuaFunction raw;
            lock (raws)
                if (!raws.TryGetValue(f, out raw)) raws[f] = raw = l => Enter(l, f);
            var s = S(L);
            if (wrap) s.RawGetInteger(LuaRegistry.Index, ObjectTranslatorPool.Instance.Find(L).wrapRef);
            s.PushCFunction(raw);
            if (wrap) s.PCall(1, 1, 0);
        }

        static int Enter(IntPtr L, lua_CSFunction f)
        {
            string outer = pendingError;
            pendingError = null;
            int n;
            try
            {
                n = f(L);
            }
            catch (Exception e)
            {
                pendingError = "c# exception:" + e;
                n = 0;
            }
            string error = pendingError;
            pendingError = outer;
            if (error == null) return n;
            var s = S(L);
            s.RawGetInteger(LuaRegistry.Index, ObjectTranslatorPool.Instance.Find(L).sentinelRef);
            s.PushString(error);
            return 2;
        }

        /// <summary>Records the error for the trampoline to raise once the C# function returns.</summary>
        public static int luaL_error(IntPtr L, string message)
        {
            pendingError = message;
            return -1;
        }

        public static int lua_gettop(IntPtr L) => S(L).GetTop();
        public static void lua_settop(IntPtr L, int newTop) => S(L).SetTop(newTop);
        public static void lua_remove(IntPtr L, int idx) => S(L).Remove(idx);
        public static void lua_pushvalue(IntPtr L, int idx) => S(L).PushCopy(idx);
        public static LuaTypes lua_type(IntPtr L, int idx) => (LuaTypes)(int)S(L).Type(idx);
        public static bool lua_isnil(IntPtr L, int idx) => S(L).IsNil(idx);
        public static bool lua_isfunction(IntPtr L, int idx) => S(L).IsFunction(idx);
        public static double lua_tonumber(IntPtr L, int idx) => S(L).ToNumber(idx);
        public static bool lua_toboolean(IntPtr L, int idx) => S(L).ToBoolean(idx);
        public static string lua_tostring(IntPtr L, int idx) => S(L).ToString(idx, false);
        public static byte[] lua_tobytes(IntPtr L, int idx) => S(L).Type(idx) == LuaType.String ? S(L).ToBuffer(idx, false) : null;
        public static void lua_pushstring(IntPtr L, string s) => S(L).PushString(s);
        public static void xlua_pushasciistring(IntPtr L, string s) => S(L).PushString(s);
        public static void lua_pushboolean(IntPtr L, bool b) => S(L).PushBoolean(b);
        public static void lua_pushnumber(IntPtr L, double n) => S(L).PushNumber(n);
        public static void xlua_pushinteger(IntPtr L, int n) => S(L).PushInteger(n);
        public static void lua_getref(IntPtr L, int reference) => S(L).RawGetInteger(LuaRegistry.Index, reference);

        /// <summary>Reads a number as an int; a fractional value is truncated.</summary>
        public static int xlua_tointeger(IntPtr L, int idx)
        {
            var s = S(L);
            return s.IsInteger(idx) ? (int)s.ToInteger(idx) : (int)s.ToNumber(idx);
        }

        public static bool xlua_is_eq_str(IntPtr L, int idx, string str)
        {
            return S(L).Type(idx) == LuaType.String && S(L).ToString(idx, false) == str;
        }

        /// <summary>Pushes the error function and returns its stack index.</summary>
        public static int load_error_func(IntPtr L, int errorFuncRef)
        {
            S(L).RawGetInteger(LuaRegistry.Index, errorFuncRef);
            return S(L).GetTop();
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return (int)S(L).PCall(nArgs, nResults, errfunc);
        }

        /// <summary>
        /// t[k] in protected mode, t at idx and k on the top: replaces k with the value (returns 0) or with
        /// the error message (returns the error status).
        /// </summary>
        public static int xlua_pgettable(IntPtr L, int idx)
        {
            var s = S(L);
            idx = s.AbsIndex(idx);
            s.RawGetInteger(LuaRegistry.Index, ObjectTranslatorPool.Instance.Find(L).getRef);
            s.PushCopy(idx);
            s.PushCopy(-3);
            int status = (int)s.PCall(2, 1, 0);
            s.Remove(-2);
            return status;
        }

        /// <summary>t[k] = v in protected mode, t at idx, k and v on the top (both popped).</summary>
        public static int xlua_psettable(IntPtr L, int idx)
        {
            var s = S(L);
            idx = s.AbsIndex(idx);
            s.RawGetInteger(LuaRegistry.Index, ObjectTranslatorPool.Instance.Find(L).setRef);
            s.PushCopy(idx);
            s.PushCopy(-4);
            s.PushCopy(-4);
            int status = (int)s.PCall(3, 0, 0);
            if (status != 0) s.Remove(-2);
            s.Remove(-2);
            if (status == 0) s.Pop(1);
            return status;
        }
    }
}
