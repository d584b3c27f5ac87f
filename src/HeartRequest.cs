/// <summary>
/// 心跳请求
/// </summary>
[MessageAttribute(HeartRequest.MSG_ID, HeartRequest.VERSION)]
internal class HeartRequest : Message
{
    /// <summary>
    /// The attribute and the constructor share these, so registration matches every instance.
    /// </summary>
    public const int MSG_ID = 30001;

    public const int VERSION = 1;

    public HeartRequest() : base(MSG_ID, VERSION)
    {
    }
}
