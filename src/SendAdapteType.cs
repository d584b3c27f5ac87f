/// <summary>
/// 发送策略处理方式 Diligent:用户操作不限制 ， Lazy
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public enum SendAdapteType
{
    /// <summary>
    /// Values follow declaration order, so DILIGENT is 0 and LAZY is 1.
    /// </summary>
    DILIGENT,
    LAZY,
}
