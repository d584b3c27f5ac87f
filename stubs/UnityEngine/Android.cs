// Stand-in for the Unity engine (UnityEngine): AndroidJavaObject and AndroidJavaClass. A Java class is
// the loaded C# type of the same full name (the stand-ins of the Java classes the game reaches);
// java.lang.String is .NET's string, as Unity's bridge converts them. Calls bind by name and arguments.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal Type m_type;
        internal object m_object;

        internal AndroidJavaObject(Type type, object obj) { m_type = type; m_object = obj; }

        public AndroidJavaObject(string className, params object[] args)
        {
            m_type = JavaClass(className);
            args = Unwrap(args);
            m_object = m_type == typeof(string) ? args[0] : Activator.CreateInstance(m_type, args);
        }

        internal static Type JavaClass(string className)
        {
            var type = className == "java.lang.String" ? typeof(string) : Engine.FindType(className.Replace('/', '.'));
            if (type == null) throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
            return type;
        }

        /// <summary>Java objects go in as the objects they wrap, Java classes as their types.</summary>
        static object[] Unwrap(object[] args)
        {
            var list = (object[])(args ?? new object[0]).Clone();
            for (int i = 0; i < list.Length; i++)
                if (list[i] is AndroidJavaClass c) list[i] = c.m_type;
                else if (list[i] is AndroidJavaObject o) list[i] = o.m_object;
            return list;
        }

        static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(value == null ? null : new AndroidJavaObject(value.GetType(), value));
            return value == null ? default(T) : (T)value;
        }

        /// <summary>A static member of the class; what the Java side throws comes out unwrapped.</summary>
        object Static(BindingFlags kind, string name, object[] args)
        {
            try { return m_type.InvokeMember(name, kind | BindingFlags.Public | BindingFlags.Static, null, null, Unwrap(args)); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public void CallStatic(string methodName, params object[] args) { Static(BindingFlags.InvokeMethod, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Static(BindingFlags.InvokeMethod, methodName, args)); }
        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(Static(BindingFlags.GetField | BindingFlags.GetProperty, fieldName, null));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaClass(className), null) { }
    }
}
