// Stand-in for xLua's reflection access: members of C# types that have no generated wrapper (and members a
// wrapper lacks), found by name on first use and cached as Lua functions in the type's tables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using KeraLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    static class TypeAccess
    {
        const BindingFlags Instance = BindingFlags.Public | BindingFlags.Instance;
        const BindingFlags Static = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        static MethodInfo[] extensionMethods;

        internal static void Register(IntPtr L, ObjectTranslator translator, Type type)
        {
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
            if (typeof(Delegate).IsAssignableFrom(type) && type.GetMethod("Invoke") is MethodInfo invoke)
                Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "__call", l => Call(l, translator, new MethodBase[] { invoke }, translator.FastGetCSObj(l, 1), 2, type.FullName));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, l => Construct(l, translator, type), 0, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        static int Construct(IntPtr L, ObjectTranslator translator, Type type)
        {
            if (type.IsValueType && LuaAPI.lua_gettop(L) == 1)
            {
                translator.Push(L, Activator.CreateInstance(type));
                return 1;
            }
            return Call(L, translator, type.GetConstructors(), null, 2, type.FullName + " constructor");
        }

        // __index fallback of objects: (obj, key).
        internal static lua_CSFunction ObjectIndex(ObjectTranslator translator, Type type)
        {
            return L =>
            {
                var s = LuaAPI.S(L);
                if (s.Type(2) == LuaType.Number && translator.FastGetCSObj(L, 1) is IList list)
                {
                    translator.Push(L, list[LuaAPI.xlua_tointeger(L, 2)]);
                    return 1;
                }
                if (s.Type(2) != LuaType.String) return 0;
                string key = s.ToString(2, false);
                var reg = translator.types[type];
                string name = type.FullName + "." + key;
                MethodBase[] methods = Methods(type, key, Instance);
                if (methods.Length > 0)
                    return Cache(L, translator, reg.methods, key, l => Call(l, translator, methods, translator.FastGetCSObj(l, 1), 2, name));
                MethodBase[] extensions = ExtensionMethods(type, key);
                if (extensions.Length > 0)
                    return Cache(L, translator, reg.methods, key, l => Call(l, translator, extensions, null, 1, name));
                lua_CSFunction getter = Getter(translator, type, key, Instance);
                if (getter != null)
                {
                    s.Pop(Cache(L, translator, reg.getters, key, getter));
                    return getter(L);
                }
                EventInfo ev = type.GetEvent(key, Instance);
                return ev == null ? 0 : Cache(L, translator, reg.methods, key, Event(translator, ev, false));
            };
        }

        // __newindex fallback of objects: (obj, key, value).
        internal static lua_CSFunction ObjectNewIndex(ObjectTranslator translator, Type type)
        {
            return L =>
            {
                var s = LuaAPI.S(L);
                if (s.Type(2) == LuaType.Number && translator.FastGetCSObj(L, 1) is IList list)
                {
                    Type element = type.IsArray ? type.GetElementType() : type.GetProperty("Item")?.PropertyType ?? typeof(object);
                    list[LuaAPI.xlua_tointeger(L, 2)] = translator.GetObject(L, 3, element);
                    return 0;
                }
                string key = s.ToString(2, false);
                lua_CSFunction setter = key == null ? null : Setter(translator, type, key, Instance);
                if (setter == null) return LuaAPI.luaL_error(L, "cannot set " + key + ", no such field in " + type.FullName);
                s.Pop(Cache(L, translator, translator.types[type].setters, key, setter));
                s.Remove(2);
                return setter(L);
            };
        }

        // __index fallback of class tables: (class, key); static members and nested types.
        internal static lua_CSFunction ClassIndex(ObjectTranslator translator, Type type)
        {
            return L =>
            {
                var s = LuaAPI.S(L);
                if (s.Type(2) != LuaType.String) return 0;
                string key = s.ToString(2, false);
                if (key == "UnderlyingSystemType")
                {
                    translator.Push(L, type);
                    return 1;
                }
                var reg = translator.types[type];
                string name = type.FullName + "." + key;
                MethodBase[] methods = Methods(type, key, Static);
                if (methods.Length > 0)
                    return Cache(L, translator, reg.cls, key, l => Call(l, translator, methods, null, 1, name));
                lua_CSFunction getter = Getter(translator, type, key, Static);
                if (getter != null)
                {
                    s.Pop(Cache(L, translator, reg.clsGetters, key, getter));
                    return getter(L);
                }
                Type nested = type.GetNestedType(key, BindingFlags.Public);
                if (nested != null)
                {
                    translator.PushClass(L, nested);
                    return 1;
                }
                EventInfo ev = type.GetEvent(key, Static);
                return ev == null ? 0 : Cache(L, translator, reg.cls, key, Event(translator, ev, true));
            };
        }

        // __newindex fallback of class tables: (class, key, value).
        internal static lua_CSFunction ClassNewIndex(ObjectTranslator translator, Type type)
        {
            return L =>
            {
                var s = LuaAPI.S(L);
                string key = s.ToString(2, false);
                lua_CSFunction setter = key == null ? null : Setter(translator, type, key, Static);
                if (setter == null) return LuaAPI.luaL_error(L, "cannot set " + key + ", no such static field in " + type.FullName);
                s.Pop(Cache(L, translator, translator.types[type].clsSetters, key, setter));
                s.Remove(1);
                s.Remove(1);
                return setter(L);
            };
        }

        // Stores f as table[key] and leaves it on the stack; returns 1.
        static int Cache(IntPtr L, ObjectTranslator translator, int tableRef, string key, lua_CSFunction f)
        {
            var s = LuaAPI.S(L);
            LuaAPI.PushCSFunction(L, f);
            translator.PushRef(L, tableRef);
            s.PushString(key);
            s.PushCopy(-3);
            s.RawSet(-3);
            s.Pop(1);
            return 1;
        }

        static MethodBase[] Methods(Type type, string name, BindingFlags flags)
        {
            return type.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray<MethodBase>();
        }

        // Extension methods of the static classes marked [LuaCallCSharp] or [ReflectionUse].
        static MethodBase[] ExtensionMethods(Type type, string name)
        {
            extensionMethods ??= AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .Where(t => t.IsAbstract && t.IsSealed && (t.IsDefined(typeof(LuaCallCSharpAttribute), false) || t.IsDefined(typeof(ReflectionUseAttribute), false)))
                .SelectMany(t => t.GetMethods(Static)).Where(m => m.IsDefined(typeof(ExtensionAttribute), false)).ToArray();
            return extensionMethods.Where(m => m.Name == name && m.GetParameters()[0].ParameterType.IsAssignableFrom(type)).ToArray<MethodBase>();
        }

        static lua_CSFunction Getter(ObjectTranslator translator, Type type, string name, BindingFlags flags)
        {
            bool isStatic = (flags & BindingFlags.Static) != 0;
            PropertyInfo p = type.GetProperties(flags).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0 && x.GetGetMethod() != null);
            if (p != null)
                return L =>
                {
                    translator.Push(L, p.GetValue(isStatic ? null : translator.FastGetCSObj(L, 1), BindingFlags.DoNotWrapExceptions, null, null, null));
                    return 1;
                };
            FieldInfo f = type.GetFields(flags).FirstOrDefault(x => x.Name == name);
            if (f != null)
                return L =>
                {
                    translator.Push(L, f.GetValue(isStatic ? null : translator.FastGetCSObj(L, 1)));
                    return 1;
                };
            return null;
        }

        static lua_CSFunction Setter(ObjectTranslator translator, Type type, string name, BindingFlags flags)
        {
            bool isStatic = (flags & BindingFlags.Static) != 0;
            int at = isStatic ? 1 : 2;
            PropertyInfo p = type.GetProperties(flags).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0 && x.GetSetMethod() != null);
            if (p != null)
                return L =>
                {
                    p.SetValue(isStatic ? null : translator.FastGetCSObj(L, 1), translator.GetObject(L, at, p.PropertyType), BindingFlags.DoNotWrapExceptions, null, null, null);
                    return 0;
                };
            FieldInfo f = type.GetFields(flags).FirstOrDefault(x => x.Name == name && !x.IsInitOnly && !x.IsLiteral);
            if (f != null)
                return L =>
                {
                    f.SetValue(isStatic ? null : translator.FastGetCSObj(L, 1), translator.GetObject(L, at, f.FieldType));
                    return 0;
                };
            return null;
        }

        // obj:Event("+", fn) / obj:Event("-", fn), or Class.Event("+", fn) for a static event.
        static lua_CSFunction Event(ObjectTranslator translator, EventInfo ev, bool isStatic)
        {
            int at = isStatic ? 1 : 2;
            return L =>
            {
                object target = isStatic ? null : translator.FastGetCSObj(L, 1);
                var handler = (Delegate)translator.GetObject(L, at + 1, ev.EventHandlerType);
                if (LuaAPI.xlua_is_eq_str(L, at, "+")) ev.AddEventHandler(target, handler);
                else if (LuaAPI.xlua_is_eq_str(L, at, "-")) ev.RemoveEventHandler(target, handler);
                else return LuaAPI.luaL_error(L, "invalid arguments to " + ev.DeclaringType.FullName + "." + ev.Name);
                return 0;
            };
        }

        /// <summary>Calls the overload that fits the Lua arguments from slot first on best; out and ref values follow the result.</summary>
        internal static int Call(IntPtr L, ObjectTranslator translator, MethodBase[] methods, object target, int first, string name)
        {
            int end = LuaAPI.lua_gettop(L) + 1;
            MethodBase best = null;
            int bestScore = -1;
            // Every overload is scored here and the highest one wins, with ties going to the
            // earlier one; xLua's reflection path instead calls the first overload whose argument
            // check passes.
            foreach (var m in methods)
            {
                int score = Match(L, translator, first, end, m.GetParameters());
                if (score > bestScore) { best = m; bestScore = score; }
            }
            if (best == null) return LuaAPI.luaL_error(L, "invalid arguments to " + name);
            ParameterInfo[] ps = best.GetParameters();
            var args = new object[ps.Length];
            int at = first;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                if (p.IsOut && p.ParameterType.IsByRef) continue;
                if (IsParams(ps, i))
                {
                    Type element = p.ParameterType.GetElementType();
                    var rest = Array.CreateInstance(element, Math.Max(0, end - at));
                    for (int k = 0; at < end; k++, at++) rest.SetValue(translator.GetObject(L, at, element), k);
                    args[i] = rest;
                }
                else if (at >= end) args[i] = p.HasDefaultValue ? p.DefaultValue : Type.Missing;
                else args[i] = translator.GetObject(L, at++, p.ParameterType);
            }
            object result = best is ConstructorInfo ctor
                ? ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, args, null)
                : best.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            int n = 0;
            if (best is ConstructorInfo || ((MethodInfo)best).ReturnType != typeof(void)) { translator.Push(L, result); n++; }
            for (int i = 0; i < ps.Length; i++)
                if (ps[i].ParameterType.IsByRef) { translator.Push(L, args[i]); n++; }
            return n;
        }

        static bool IsParams(ParameterInfo[] ps, int i)
        {
            return i == ps.Length - 1 && ps[i].ParameterType.IsArray && ps[i].IsDefined(typeof(ParamArrayAttribute), false);
        }

        // How well the Lua arguments first..end-1 fit the parameters; -1 when they do not.
        static int Match(IntPtr L, ObjectTranslator translator, int first, int end, ParameterInfo[] ps)
        {
            int total = 0, at = first;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                if (p.IsOut && p.ParameterType.IsByRef) continue;
                if (IsParams(ps, i))
                {
                    for (; at < end; at++)
                    {
                        int s = Score(translator, L, at, p.ParameterType.GetElementType());
                        if (s < 0) return -1;
                        total += s;
                    }
                    break;
                }
                if (at >= end)
                {
                    if (p.HasDefaultValue) continue;
                    return -1;
                }
                int score = Score(translator, L, at++, p.ParameterType);
                if (score < 0) return -1;
                total += score;
            }
            return at < end ? -1 : total;
        }

        internal static bool IsIntegral(Type t)
        {
            var code = Type.GetTypeCode(t);
            return !t.IsEnum && (code == TypeCode.Char || code >= TypeCode.SByte && code <= TypeCode.UInt64);
        }

        static bool Fits(long v, Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte: return v >= sbyte.MinValue && v <= sbyte.MaxValue;
                case TypeCode.Byte: return v >= 0 && v <= byte.MaxValue;
                case TypeCode.Int16: return v >= short.MinValue && v <= short.MaxValue;
                case TypeCode.UInt16: case TypeCode.Char: return v >= 0 && v <= ushort.MaxValue;
                case TypeCode.Int32: return v >= int.MinValue && v <= int.MaxValue;
                case TypeCode.UInt32: return v >= 0 && v <= uint.MaxValue;
                case TypeCode.UInt64: return v >= 0;
                default: return true;
            }
        }

        /// <summary>A one-dimensional array or a List&lt;T&gt;: a Lua table converts to it item by item.</summary>
        internal static bool IsSequence(Type t)
        {
            return t.IsArray && t.GetArrayRank() == 1 || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>How well the Lua value at idx converts to t: -1 not at all, higher is closer.</summary>
        internal static int Score(ObjectTranslator translator, IntPtr L, int idx, Type t)
        {
            if (t.IsByRef) t = t.GetElementType();
            if (t.IsPointer || t.IsByRefLike) return -1;
            Type underlying = Nullable.GetUnderlyingType(t);
            var s = LuaAPI.S(L);
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNONE:
                case LuaTypes.LUA_TNIL:
                    return !t.IsValueType || underlying != null ? 1 : -1;
                case LuaTypes.LUA_TNUMBER:
                    t = underlying ?? t;
                    bool isInteger = s.IsInteger(idx);
                    if (IsIntegral(t)) return !isInteger ? 1 : !Fits(s.ToInteger(idx), t) ? -1 : t == typeof(int) ? 5 : t == typeof(long) ? 4 : 3;
                    if (t == typeof(double)) return isInteger ? 3 : 5;
                    if (t == typeof(float)) return isInteger ? 2 : 4;
                    if (t == typeof(decimal)) return 2;
                    return t.IsEnum || t == typeof(object) ? 1 : -1;
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(string) ? 3 : t == typeof(byte[]) ? 2 : t == typeof(object) ? 1 : -1;
                case LuaTypes.LUA_TBOOLEAN:
                    return (underlying ?? t) == typeof(bool) ? 3 : t == typeof(object) ? 1 : -1;
                case LuaTypes.LUA_TTABLE:
                    if (t == typeof(LuaTable)) return 3;
                    if (t.IsInterface && t.IsDefined(typeof(CSharpCallLuaAttribute), false) || IsSequence(t)) return 2;
                    return t == typeof(object) || t == typeof(LuaBase) ? 1 : -1;
                case LuaTypes.LUA_TFUNCTION:
                    if (t == typeof(LuaFunction)) return 3;
                    if (typeof(Delegate).IsAssignableFrom(t) && t != typeof(Delegate) && t != typeof(MulticastDelegate)) return 2;
                    return t == typeof(object) || t == typeof(LuaBase) ? 1 : -1;
                case LuaTypes.LUA_TUSERDATA:
                    object o = translator.FastGetCSObj(L, idx);
                    if (o == null) return -1;
                    return o.GetType() == (underlying ?? t) ? 4 : (underlying ?? t).IsInstanceOfType(o) ? 2 : -1;
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return t == typeof(IntPtr) ? 3 : t == typeof(object) ? 1 : -1;
            }
            return -1;
        }
    }
}
