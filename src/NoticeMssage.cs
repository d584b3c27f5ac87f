/// <summary>
/// 通知消息
/// </summary>
[MessageAttribute(NoticeMssage.MSG_ID, NoticeMssage.VERSION)]
internal class NoticeMssage : Message
{
    /// <summary>
    /// The attribute and the constructor share these, so each instance carries its registered id.
    /// </summary>
    public const int MSG_ID = 30002;

    public const int VERSION = 1;

    public NoticeMssage() : base(MSG_ID, VERSION)
    {
    }
}
