/// <summary>
/// 登陆应答
/// </summary>
[MessageAttribute(TestRespone.MSG_ID, TestRespone.VERSION)]
internal class TestRespone : Message
{
    /// <summary>
    /// 消息标识
    /// </summary>
    public const int MSG_ID = 902;

    /// <summary>
    /// 版本
    /// </summary>
    public const int VERSION = 1;

    /// <summary>
    /// 操作结果
    /// </summary>
    [MessageField(1, WireFormat.SYINT, 0)]
    public int status;

    /// <summary>
    /// 会话标识
    /// </summary>
    [MessageField(2, WireFormat.STRING, "")]
    public string sessionId = "";

    /// <summary>
    /// 会员Id
    /// </summary>
    [MessageField(3, WireFormat.INT, 0)]
    public int memberId;

    /// <summary>
    /// 构造方法
    /// </summary>
    public TestRespone() : base(MSG_ID, VERSION)
    {
    }
}
