// Stand-in for the Java runtime classes AndroidPlatform reaches through AndroidJavaClass besides the
// plug-in: java.lang.reflect.Array (java.lang.String is .NET's string, see UnityEngine/Android.cs).
using System;

namespace java.lang.reflect
{
    public static class Array
    {
        public static object newInstance(Type componentType, int length) { return System.Array.CreateInstance(componentType, length); }
        public static void set(object array, int index, object value) { ((System.Array)array).SetValue(value, index); }
    }
}
