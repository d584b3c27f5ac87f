/// <summary>
/// 登陆请求
/// </summary>
[MessageAttribute(TestRequest.MSG_ID, TestRequest.VERSION)]
internal class TestRequest : Message
{
    /// <summary>
    /// 消息标识
    /// </summary>
    public const int MSG_ID = 901;

    /// <summary>
    /// 版本
    /// </summary>
    public const int VERSION = 1;

    /// <summary>
    /// 唯一标识
    /// </summary>
    [MessageField(1, WireFormat.STRING, "")]
    public string token = "";

    /// <summary>
    /// 平台
    /// </summary>
    [MessageField(2, WireFormat.STRING, "")]
    public string platform = "";

    /// <summary>
    /// 构造方法
    /// </summary>
    public TestRequest() : base(MSG_ID, VERSION)
    {
    }
}
