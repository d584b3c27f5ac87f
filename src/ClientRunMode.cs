/// <summary>
/// Client run modes, numbered 0 to 2 in declaration order.
/// </summary>
public enum ClientRunMode
{
    PACK ,
    DEBUG ,
    DESIGN ,
}
