// Stand-in for xLua's LuaEnv: one Lua 5.4 state (KeraLua) with the CS namespace table, custom loaders
// and the Lua-side helpers the translator uses (the error trampoline, protected get/set, metatable closures).
using System;
using System.Collections.Generic;
using System.Text;
using KeraLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        // Receives the raw import and loader functions; returns the helpers. A C# function reports an error by
        // returning the sentinel S and the message, and wrap turns that into error(msg, 0) on the Lua side.
        const string Helpers = @"
local import, loader = ...
local S = {}
local rawequal, error, rawset, setmetatable, tostring, traceback = rawequal, error, rawset, setmetatable, tostring, debug.traceback
local function check(a, ...)
    if rawequal(a, S) then error((...), 0) end
    return a, ...
end
local function wrap(f) return function(...) return check(f(...)) end end
local H = {S = S, wrap = wrap, cache = setmetatable({}, {__mode = 'v'})}
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
function H.err(e) return traceback(tostring(e), 2) end
function H.oindex(m, g, f)
    return function(o, k)
        local v = m[k]
        if v ~= nil then return v end
        v = g[k]
        if v ~= nil then return v(o) end
        return f(o, k)
    end
end
function H.onewindex(s, f)
    return function(o, k, v)
        local set = s[k]
        if set ~= nil then set(o, v) else f(o, k, v) end
    end
end
function H.cindex(g, f)
    return function(t, k)
        local v = g[k]
        if v ~= nil then return v() end
        return f(t, k)
    end
end
function H.cnewindex(s, f)
    return function(t, k, v)
        local set = s[k]
        if set ~= nil then set(v) else f(t, k, v) end
    end
end
import = wrap(import)
local function namespace(path)
    return setmetatable({}, {__index = function(t, k)
        local name = path and path .. '.' .. k or k
        local v = import(name) or namespace(name)
        rawset(t, k, v)
        return v
    end})
end
CS = namespace(nil)
function typeof(cls) return cls.UnderlyingSystemType end
-- print goes to the engine's log, as xLua's does.
local select, concat = select, table.concat
function print(...)
    local s = {}
    for i = 1, select('#', ...) do s[i] = tostring((select(i, ...))) end
    CS.UnityEngine.Debug.Log(concat(s, '\t'))
end
table.insert(package.searchers, 2, wrap(loader))
return H";

        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        readonly KeraLua.Lua state;
        IntPtr rawL;
        internal ObjectTranslator translator;
        internal int errorFuncRef;
        readonly List<CustomLoader> loaders = new List<CustomLoader>();
        readonly Queue<int> refQueue = new Queue<int>();
        readonly lua_CSFunction importFunc, loaderFunc;

        public LuaTable Global { get; }

        internal IntPtr L => rawL != IntPtr.Zero ? rawL : throw new InvalidOperationException("this lua env had disposed!");

        /// <summary>Called with each new env and its translator (the generated registrar adds itself here).</summary>
        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
        {
            initers.Add(initer);
        }

        public LuaEnv()
        {
            state = new KeraLua.Lua();
            LuaAPI.AddState(state);
            rawL = state.Handle;
            translator = new ObjectTranslator(this, rawL);
            ObjectTranslatorPool.Instance.Add(rawL, translator);
            importFunc = ImportType;
            loaderFunc = LoadModule;
            state.LoadBuffer(Encoding.UTF8.GetBytes(Helpers), "xlua");
            LuaAPI.PushCSFunction(rawL, importFunc, false);
            LuaAPI.PushCSFunction(rawL, loaderFunc, false);
            if (state.PCall(2, 1, 0) != LuaStatus.OK) throw new LuaException(state.ToString(-1, false));
            translator.helperRef = translator.MakeRef(rawL, -1);
            translator.wrapRef = FieldRef("wrap");
            translator.getRef = FieldRef("get");
            translator.setRef = FieldRef("set");
            translator.sentinelRef = FieldRef("S");
            translator.cacheRef = FieldRef("cache");
            errorFuncRef = FieldRef("err");
            state.Pop(1);
            state.PushGlobalTable();
            Global = new LuaTable(state.Ref(LuaRegistry.Index), this);
            foreach (var initer in initers) initer(this, translator);
        }

        int FieldRef(string name)
        {
            state.GetField(-1, name);
            return state.Ref(LuaRegistry.Index);
        }

        // CS.<name>: the class table of the type of that full name, or nothing (a namespace).
        int ImportType(IntPtr L)
        {
            string name = LuaAPI.lua_tostring(L, 1);
            Type type;
            lock (typeCache)
                if (!typeCache.TryGetValue(name, out type))
                {
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                        if ((type = assembly.GetType(name, false)) != null) break;
                    typeCache[name] = type;
                }
            if (type == null) return 0;
            translator.PushClass(L, type);
            return 1;
        }

        // A package.searchers entry asking the custom loaders in order.
        int LoadModule(IntPtr L)
        {
            string name = LuaAPI.lua_tostring(L, 1);
            var s = LuaAPI.S(L);
            foreach (var loader in loaders)
            {
                string path = name;
                byte[] bytes = loader(ref path);
                if (bytes == null) continue;
                if (s.LoadBuffer(bytes, "@" + path) != LuaStatus.OK)
                    return LuaAPI.luaL_error(L, "error loading module " + name + " from CustomLoader, " + s.ToString(-1, false));
                s.PushString(path);
                return 2;
            }
            s.PushString("\n\tno such file '" + name + "' in CustomLoaders!");
            return 1;
        }

        public void AddLoader(CustomLoader loader)
        {
            loaders.Add(loader);
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            IntPtr L = this.L;
            int oldTop = state.GetTop();
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            if (state.LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName) != LuaStatus.OK) ThrowExceptionFromError(oldTop);
            if (env != null)
            {
                env.push(L);
                state.SetUpValue(-2, 1);
            }
            if (LuaAPI.lua_pcall(L, 0, -1, errFunc) != 0) ThrowExceptionFromError(oldTop);
            return PopResults(L, errFunc, oldTop);
        }

        internal object[] PopResults(IntPtr L, int errFunc, int oldTop)
        {
            var results = new object[LuaAPI.lua_gettop(L) - errFunc];
            for (int i = 0; i < results.Length; i++) results[i] = translator.GetObject(L, errFunc + 1 + i, typeof(object));
            LuaAPI.lua_settop(L, oldTop);
            return results;
        }

        public LuaTable NewTable()
        {
            LuaAPI.S(L).NewTable();
            return new LuaTable(state.Ref(LuaRegistry.Index), this);
        }

        /// <summary>Takes the error on the top of the stack, resets the stack to oldTop and throws it.</summary>
        public void ThrowExceptionFromError(int oldTop)
        {
            // A C# exception raised as the error is wrapped in a LuaException here, and nil gives
            // a null message; xLua rethrows such an exception unchanged and gives nil a fixed
            // unknown-error message.
            object error = translator.GetObject(L, -1, typeof(object));
            LuaAPI.lua_settop(L, oldTop);
            throw new LuaException(error?.ToString());
        }

        internal void ReleaseRef(int reference, bool now)
        {
            if (rawL == IntPtr.Zero) return;
            if (now) state.Unref(LuaRegistry.Index, reference);
            else lock (refQueue) refQueue.Enqueue(reference);
        }

        /// <summary>Frees the refs of the Lua handles the GC collected since the last Tick.</summary>
        public void Tick()
        {
            lock (refQueue)
                while (refQueue.Count > 0) state.Unref(LuaRegistry.Index, refQueue.Dequeue());
        }

        /// <summary>
        /// Closes the state without looking for delegates still bound to it; xLua's Dispose throws
        /// InvalidOperationException while C# holds callbacks into the env.
        /// </summary>
        public void Dispose()
        {
            if (rawL == IntPtr.Zero) return;
            state.Close();
            ObjectTranslatorPool.Instance.Remove(rawL);
            LuaAPI.RemoveState(state);
            rawL = IntPtr.Zero;
        }
    }
}
