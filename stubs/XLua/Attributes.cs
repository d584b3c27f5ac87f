// Stand-in for xLua's configuration attributes: markers only (code generation and hotfix injection do not run
// here; [CSharpCallLua] interfaces get a bridge or a runtime proxy, [LuaCallCSharp]/[ReflectionUse] static
// classes lend their extension methods to reflection access).
using System;

namespace XLua
{
    public enum HotfixFlag
    {
        Stateless = 0
    }

    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No) { }
    }

    public class CSharpCallLuaAttribute : Attribute { }

    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute(HotfixFlag flag = HotfixFlag.Stateless) { }
    }

    public class BlackListAttribute : Attribute { }

    public class ReflectionUseAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
