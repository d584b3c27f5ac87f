// Stand-in for xLua's ObjectTranslator and ObjectTranslatorPool: moves values between C# and Lua. C# objects
// are userdata holding an id, one metatable per type, the same object always giving the same userdata.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KeraLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        public ObjectTranslator Find(IntPtr L)
        {
            // A state with no registered translator throws KeyNotFoundException from this
            // dictionary lookup, while xLua's pool returns null for it.
            lock (translators) return translators[LuaAPI.S(L).MainThread.Handle];
        }

        internal void Add(IntPtr L, ObjectTranslator translator) { lock (translators) translators[L] = translator; }
        internal void Remove(IntPtr L) { lock (translators) translators.Remove(L); }
    }

    public partial class ObjectTranslator
    {
        // Refs (per type) to the object metatable, its method/getter/setter tables and the class table.
        internal class TypeReg { internal int meta, methods, getters, setters, cls, clsGetters, clsSetters; }

        // Objects compare by reference, enums by value (so a pushed enum value is always the same userdata).
        class IdentityComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) => x is Enum ? x.Equals(y) : ReferenceEquals(x, y);
            public int GetHashCode(object o) => o is Enum ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
        }

        // Runs the static fields (the generated registrar's hook among them) before the first translator.
        static ObjectTranslator() { }

        internal readonly LuaEnv luaEnv;
        internal int wrapRef, getRef, setRef, sentinelRef, cacheRef, helperRef;
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> objectIds = new Dictionary<object, int>(new IdentityComparer());
        int nextId = 1;
        readonly Dictionary<Type, Action<IntPtr>> delayWrap = new Dictionary<Type, Action<IntPtr>>();
        readonly Dictionary<Type, Func<int, LuaEnv, LuaBase>> interfaceBridgeCreators = new Dictionary<Type, Func<int, LuaEnv, LuaBase>>();
        internal readonly Dictionary<Type, TypeReg> types = new Dictionary<Type, TypeReg>();
        readonly Dictionary<(IntPtr, Type), WeakReference<Delegate>> delegates = new Dictionary<(IntPtr, Type), WeakReference<Delegate>>();
        readonly ConditionalWeakTable<Delegate, LuaFunction> delegateFunctions = new ConditionalWeakTable<Delegate, LuaFunction>();
        readonly lua_CSFunction gcFunc, toStringFunc, eqFunc;

        public ObjectTranslator(LuaEnv luaenv, IntPtr L)
        {
            luaEnv = luaenv;
            gcFunc = l => { int id = ReadId(l, 1); if (id != 0 && objects.Remove(id, out var o) && objectIds.TryGetValue(o, out var cur) && cur == id) objectIds.Remove(o); return 0; };
            toStringFunc = l => { LuaAPI.lua_pushstring(l, FastGetCSObj(l, 1)?.ToString()); return 1; };
            eqFunc = l => { LuaAPI.lua_pushboolean(l, Equals(FastGetCSObj(l, 1), FastGetCSObj(l, 2))); return 1; };
        }

        public void DelayWrapLoader(Type type, Action<IntPtr> loader) => delayWrap[type] = loader;

        public void AddInterfaceBridgeCreator(Type type, Func<int, LuaEnv, LuaBase> creator) => interfaceBridgeCreators[type] = creator;

        /// <summary>The registered type: through its generated wrapper when it has one, else by reflection.</summary>
        internal TypeReg GetTypeReg(IntPtr L, Type type)
        {
            if (types.TryGetValue(type, out var reg)) return reg;
            if (delayWrap.TryGetValue(type, out var loader)) loader(L);
            else TypeAccess.Register(L, this, type);
            return types[type];
        }

        internal void PushRef(IntPtr L, int reference) => LuaAPI.S(L).RawGetInteger(LuaRegistry.Index, reference);

        internal void PushHelper(IntPtr L, string name)
        {
            var s = LuaAPI.S(L);
            PushRef(L, helperRef);
            s.PushString(name);
            s.RawGet(-2);
            s.Remove(-2);
        }

        /// <summary>Makes a registry ref to the value at idx, leaving the stack as it was.</summary>
        internal int MakeRef(IntPtr L, int idx)
        {
            var s = LuaAPI.S(L);
            s.PushCopy(idx);
            return s.Ref(LuaRegistry.Index);
        }

        static int ReadId(IntPtr L, int idx)
        {
            var s = LuaAPI.S(L);
            if (s.Type(idx) != LuaType.UserData || s.RawLen(idx) != 4) return 0;
            return Marshal.ReadInt32(s.ToUserData(idx));
        }

        // Pushes a new metatable for objects of the type (with __gc, __tostring and __eq) and records it.
        internal void BeginObjectMeta(IntPtr L, Type type)
        {
            var s = LuaAPI.S(L);
            s.NewTable();
            SetFunction(L, "__gc", gcFunc);
            SetFunction(L, "__tostring", toStringFunc);
            SetFunction(L, "__eq", eqFunc);
            types[type] = new TypeReg { meta = MakeRef(L, -1) };
            s.NewTable();
            s.NewTable();
            s.NewTable();
        }

        // Stack: meta, methods, getters, setters. Sets __index/__newindex over them and the reflection fallback.
        internal void EndObjectMeta(IntPtr L, Type type)
        {
            var s = LuaAPI.S(L);
            var reg = types[type];
            int top = s.GetTop();
            reg.methods = MakeRef(L, top - 2);
            reg.getters = MakeRef(L, top - 1);
            reg.setters = MakeRef(L, top);
            SetIndexer(L, top - 3, "__index", "oindex", TypeAccess.ObjectIndex(this, type), top - 2, top - 1);
            SetIndexer(L, top - 3, "__newindex", "onewindex", TypeAccess.ObjectNewIndex(this, type), top);
            s.SetTop(top - 4);
        }

        // meta[name] = helper(tables..., fallback): the Lua closure looking in the tables before the fallback.
        void SetIndexer(IntPtr L, int meta, string name, string helper, lua_CSFunction fallback, params int[] tables)
        {
            var s = LuaAPI.S(L);
            s.PushString(name);
            PushHelper(L, helper);
            foreach (int t in tables) s.PushCopy(t);
            LuaAPI.PushCSFunction(L, fallback);
            s.PCall(tables.Length + 1, 1, 0);
            s.RawSet(meta);
        }

        internal void BeginClass(IntPtr L, Type type, lua_CSFunction creator)
        {
            var s = LuaAPI.S(L);
            s.NewTable();
            s.NewTable();
            if (creator != null) SetFunction(L, "__call", creator);
            s.NewTable();
            s.NewTable();
        }

        // Stack: class table, its metatable, static getters, static setters.
        internal void EndClass(IntPtr L, Type type)
        {
            var s = LuaAPI.S(L);
            int top = s.GetTop();
            SetIndexer(L, top - 2, "__index", "cindex", TypeAccess.ClassIndex(this, type), top - 1);
            SetIndexer(L, top - 2, "__newindex", "cnewindex", TypeAccess.ClassNewIndex(this, type), top);
            s.PushCopy(top - 2);
            s.SetMetaTable(top - 3);
            var reg = types[type];
            reg.cls = MakeRef(L, top - 3);
            reg.clsGetters = MakeRef(L, top - 1);
            reg.clsSetters = MakeRef(L, top);
            s.SetTop(top - 4);
        }

        // t[name] = f for the table on the top of the stack.
        internal void SetFunction(IntPtr L, string name, lua_CSFunction f)
        {
            var s = LuaAPI.S(L);
            s.PushString(name);
            LuaAPI.PushCSFunction(L, f);
            s.RawSet(-3);
        }

        internal void PushClass(IntPtr L, Type type) => PushRef(L, GetTypeReg(L, type).cls);

        public void PushAny(IntPtr L, object o) => Push(L, o);

        public void Push(IntPtr L, object o)
        {
            var s = LuaAPI.S(L);
            switch (o)
            {
                case null: s.PushNil(); return;
                case LuaBase lb: lb.push(L); return;
                case string str: s.PushString(str); return;
                case byte[] bytes: s.PushBuffer(bytes); return;
                case bool b: s.PushBoolean(b); return;
                case Enum _: break;
                case ulong ul: s.PushInteger((long)ul); return;
                // Here a decimal reaches Lua as a plain number converted through double. xLua
                // pushes a decimal as a userdata that keeps its full value.
                case float _: case double _: case decimal _: s.PushNumber(Convert.ToDouble(o)); return;
                case IConvertible c when o.GetType().IsPrimitive: s.PushInteger(Convert.ToInt64(c)); return;
                case IntPtr p: s.PushLightUserData(p); return;
                case Delegate d when delegateFunctions.TryGetValue(d, out var fn): fn.push(L); return;
            }
            PushRef(L, cacheRef);
            if (objectIds.TryGetValue(o, out int id))
            {
                if (s.RawGetInteger(-1, id) == LuaType.UserData) { s.Remove(-2); return; }
                s.Pop(1);
            }
            id = nextId++;
            objects[id] = o;
            if (!o.GetType().IsValueType || o is Enum) objectIds[o] = id;
            Marshal.WriteInt32(s.NewUserData(4), id);
            PushRef(L, GetTypeReg(L, o.GetType()).meta);
            s.SetMetaTable(-2);
            s.PushCopy(-1);
            s.RawSetInteger(-3, id);
            s.Remove(-2);
        }

        public object FastGetCSObj(IntPtr L, int idx)
        {
            int id = ReadId(L, idx);
            return id != 0 && objects.TryGetValue(id, out var o) ? o : null;
        }

        public T GetDelegate<T>(IntPtr L, int idx) where T : class
        {
            return GetObject(L, idx, typeof(T)) as T;
        }

        public bool Assignable<T>(IntPtr L, int idx) => TypeAccess.Score(this, L, idx, typeof(T)) >= 0;

        public void Get<T>(IntPtr L, int idx, out T v)
        {
            object o = GetObject(L, idx, typeof(T));
            v = o == null ? default : (T)o;
        }

        /// <summary>The Lua value at idx as the given C# type (object: int, long or double for numbers).</summary>
        public object GetObject(IntPtr L, int idx, Type type)
        {
            var s = LuaAPI.S(L);
            if (type.IsByRef) type = type.GetElementType();
            type = Nullable.GetUnderlyingType(type) ?? type;
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNUMBER:
                    if (type.IsEnum) return Enum.ToObject(type, s.ToInteger(idx));
                    if (type == typeof(string)) return s.ToString(idx, false);
                    if (s.IsInteger(idx))
                    {
                        long n = s.ToInteger(idx);
                        if (type == typeof(object)) return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
                        return type == typeof(ulong) ? (ulong)n : Convert.ChangeType(n, type);
                    }
                    double d = s.ToNumber(idx);
                    if (type == typeof(object) || type == typeof(double)) return d;
                    return TypeAccess.IsIntegral(type) ? Convert.ChangeType((long)d, type) : Convert.ChangeType(d, type);
                case LuaTypes.LUA_TSTRING:
                    return type == typeof(byte[]) ? s.ToBuffer(idx, false) : s.ToString(idx, false);
                case LuaTypes.LUA_TBOOLEAN:
                    return s.ToBoolean(idx);
                case LuaTypes.LUA_TTABLE:
                    if (type.IsInterface && type.IsDefined(typeof(CSharpCallLuaAttribute), false))
                        return CreateInterfaceBridge(L, idx, type);
                    if (TypeAccess.IsSequence(type)) return ToList(L, idx, type);
                    return new LuaTable(MakeRef(L, idx), luaEnv);
                case LuaTypes.LUA_TFUNCTION:
                    if (typeof(Delegate).IsAssignableFrom(type) && type != typeof(Delegate) && type != typeof(MulticastDelegate))
                        return CreateDelegateBridge(L, idx, type);
                    return new LuaFunction(MakeRef(L, idx), luaEnv);
                case LuaTypes.LUA_TUSERDATA:
                    return FastGetCSObj(L, idx);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return s.ToUserData(idx);
            }
            return null;
        }

        // A table's array part as a C# array or List<T>, each item converted to the element type.
        object ToList(IntPtr L, int idx, Type type)
        {
            var s = LuaAPI.S(L);
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            int n = (int)s.RawLen(idx), abs = s.AbsIndex(idx);
            var list = (System.Collections.IList)(type.IsArray ? Array.CreateInstance(element, n) : Activator.CreateInstance(type));
            for (int i = 1; i <= n; i++)
            {
                s.RawGetInteger(abs, i);
                object v = GetObject(L, -1, element);
                s.Pop(1);
                if (type.IsArray) list[i - 1] = v; else list.Add(v);
            }
            return list;
        }

        object CreateInterfaceBridge(IntPtr L, int idx, Type type)
        {
            if (interfaceBridgeCreators.TryGetValue(type, out var creator)) return creator(MakeRef(L, idx), luaEnv);
            var proxy = DispatchProxy.Create(type, typeof(LuaInterfaceProxy));
            ((LuaInterfaceProxy)proxy).table = new LuaTable(MakeRef(L, idx), luaEnv);
            return proxy;
        }

        // One delegate per Lua function and delegate type, so that "-" removes what "+" added.
        Delegate CreateDelegateBridge(IntPtr L, int idx, Type type)
        {
            var key = (LuaAPI.S(L).ToPointer(idx), type);
            if (delegates.TryGetValue(key, out var weak) && weak.TryGetTarget(out var d)) return d;
            var fn = new LuaFunction(MakeRef(L, idx), luaEnv);
            MethodInfo invoke = type.GetMethod("Invoke");
            var ps = Array.ConvertAll(invoke.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
            Expression call = Expression.Call(Expression.Constant(fn), typeof(LuaFunction).GetMethod(nameof(LuaFunction.Invoke), BindingFlags.NonPublic | BindingFlags.Instance),
                Expression.NewArrayInit(typeof(object), Array.ConvertAll(ps, p => (Expression)Expression.Convert(p, typeof(object)))),
                Expression.Constant(invoke.ReturnType, typeof(Type)));
            if (invoke.ReturnType != typeof(void)) call = Expression.Convert(call, invoke.ReturnType);
            d = Expression.Lambda(type, call, ps).Compile();
            delegates[key] = new WeakReference<Delegate>(d);
            delegateFunctions.AddOrUpdate(d, fn);
            return d;
        }
    }

    /// <summary>A Lua table seen through a [CSharpCallLua] interface with no generated bridge.</summary>
    public class LuaInterfaceProxy : DispatchProxy
    {
        internal LuaTable table;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            string name = method.Name;
            if (method.IsSpecialName && name.StartsWith("get_")) return table.GetAs(name.Substring(4), method.ReturnType);
            if (method.IsSpecialName && name.StartsWith("set_")) { table.Set(name.Substring(4), args[0]); return null; }
            var fn = table.Get<LuaFunction>(name);
            if (fn == null) throw new LuaException("no such function " + name);
            var all = new object[args.Length + 1];
            all[0] = table;
            args.CopyTo(all, 1);
            return fn.Invoke(all, method.ReturnType);
        }
    }
}
