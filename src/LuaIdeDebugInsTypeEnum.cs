/// <summary>
/// Debug inspection value kinds with explicit numbers: KeyValue 0, List 1, None 2.
/// </summary>
public enum LuaIdeDebugInsTypeEnum
{
    KeyValue = 0,
    List = 1,
    None = 2,
}
