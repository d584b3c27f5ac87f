/// <summary>
/// 网络常量 (times in milliseconds)
/// </summary>
public class NetConstants
{
    /// <summary>
    /// LAZY sends wait this long from the first one held, then leave together in one merge frame.
    /// </summary>
    public static int MERGE_PACKECT_TIME = 100;

    public const int CONNECT_TIMEOUT = 3000;

    /// <summary>
    /// A heartbeat goes out after this long without sending.
    /// </summary>
    public const int HEART_TIME = 5000;

    /// <summary>
    /// The connection counts as lost after this long without receiving; it is then opened again.
    /// </summary>
    public const int HEART_TIMEOUT = 15000;

    public const int RECONNECT_TIME = 1000;

    /// <summary>
    /// Module of heartbeats (action HeartRequest.MSG_ID) and merge frames (action MERGE_ACTION,
    /// whose body is the merged frames back to back).
    /// </summary>
    public const byte SYS_MODULE = 0;

    public const short MERGE_ACTION = 30000;
}
