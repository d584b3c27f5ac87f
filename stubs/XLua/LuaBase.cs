// Stand-in for xLua's LuaBase, LuaTable and LuaFunction: C# handles on Lua values held by registry refs.
using System;
using System.Collections;
using System.Collections.Generic;
using KeraLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public abstract class LuaBase : IDisposable
    {
        protected bool disposed;
        protected readonly int luaReference;
        protected readonly LuaEnv luaEnv;

        protected LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }

        ~LuaBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Frees the ref now, or (from the finalizer thread) at the env's next Tick.</summary>
        public virtual void Dispose(bool disposeManagedResources)
        {
            if (disposed) return;
            disposed = true;
            luaEnv.ReleaseRef(luaReference, disposeManagedResources);
        }

        internal void push(IntPtr L)
        {
            LuaAPI.lua_getref(L, luaReference);
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public T Get<T>(string key) => Get<string, T>(key);

        public TValue Get<TKey, TValue>(TKey key)
        {
            object v = GetAs(key, typeof(TValue));
            // Nil read as a value type gives default here; xLua's LuaTable.Get throws
            // InvalidCastException instead.
            return v == null ? default : (TValue)v;
        }

        internal object GetAs(object key, Type type)
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaAPI.lua_gettop(L);
            push(L);
            luaEnv.translator.PushAny(L, key);
            if (LuaAPI.xlua_pgettable(L, -2) != 0) luaEnv.ThrowExceptionFromError(oldTop);
            object v = luaEnv.translator.GetObject(L, -1, type);
            LuaAPI.lua_settop(L, oldTop);
            return v;
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaAPI.lua_gettop(L);
            push(L);
            luaEnv.translator.PushAny(L, key);
            luaEnv.translator.PushAny(L, value);
            if (LuaAPI.xlua_psettable(L, -3) != 0) luaEnv.ThrowExceptionFromError(oldTop);
            LuaAPI.lua_settop(L, oldTop);
        }

        public bool ContainsKey<TKey>(TKey key) => GetAs(key, typeof(object)) != null;

        public IEnumerable GetKeys()
        {
            IntPtr L = luaEnv.L;
            var s = LuaAPI.S(L);
            int oldTop = s.GetTop();
            var keys = new List<object>();
            push(L);
            s.PushNil();
            while (s.Next(-2))
            {
                keys.Add(luaEnv.translator.GetObject(L, -2, typeof(object)));
                s.Pop(1);
            }
            s.SetTop(oldTop);
            return keys;
        }

        public int Length
        {
            get
            {
                IntPtr L = luaEnv.L;
                push(L);
                int n = LuaAPI.S(L).RawLen(-1);
                LuaAPI.lua_settop(L, -2);
                return n;
            }
        }

        /// <summary>This table as T: a [CSharpCallLua] interface, LuaTable or object.</summary>
        public T Cast<T>()
        {
            IntPtr L = luaEnv.L;
            push(L);
            object v = luaEnv.translator.GetObject(L, -1, typeof(T));
            LuaAPI.lua_settop(L, -2);
            return (T)v;
        }
    }

    public class LuaFunction : LuaBase
    {
        public LuaFunction(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public object[] Call(params object[] args)
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaAPI.lua_gettop(L);
            int errFunc = PushCall(L, args);
            if (LuaAPI.lua_pcall(L, args?.Length ?? 0, -1, errFunc) != 0) luaEnv.ThrowExceptionFromError(oldTop);
            return luaEnv.PopResults(L, errFunc, oldTop);
        }

        // The body of the delegates made from Lua functions: the first result as the given type.
        internal object Invoke(object[] args, Type returnType)
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaAPI.lua_gettop(L);
            int errFunc = PushCall(L, args);
            bool hasResult = returnType != typeof(void);
            if (LuaAPI.lua_pcall(L, args.Length, hasResult ? 1 : 0, errFunc) != 0) luaEnv.ThrowExceptionFromError(oldTop);
            object result = hasResult ? luaEnv.translator.GetObject(L, -1, returnType) : null;
            LuaAPI.lua_settop(L, oldTop);
            if (result == null && returnType.IsValueType && returnType != typeof(void)) return Activator.CreateInstance(returnType);
            return result;
        }

        int PushCall(IntPtr L, object[] args)
        {
            int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            push(L);
            if (args != null)
                foreach (var a in args) luaEnv.translator.PushAny(L, a);
            return errFunc;
        }
    }
}
