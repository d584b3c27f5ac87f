/// <summary>
/// 字段类型 of messages defined from Lua: WireFormat's values under the names Lua uses.
/// </summary>
public class ProtoTag
{
    public const int INT = WireFormat.INT;
    public const int LONG = WireFormat.LONG;
    public const int SYINT = WireFormat.SYINT;
    public const int STRING = WireFormat.STRING;
    public const int OBJECT = WireFormat.OBJECT;
    public const int OBJECT_LIST = WireFormat.LIST;
    public const int SYINT_ARRAY = WireFormat.INT_ARRAY;
    public const int STRING_ARRAY = WireFormat.STRING_ARRAY;
}
