using System;

/// <summary>
/// Inherits IDisposable, so whoever owns the connection releases it through Dispose.
/// </summary>
internal interface ICommunication :
    IDisposable // 实现释放接口
{
    void Init(ServerData serverInfo, IReceptor receptor);
    void Connect(int connectTimeout);
    void CannelConnect();
    bool Send(byte model, short action, IoBuffer data);
    /// <summary>
    /// This overload also takes a Callback&lt;Message&gt;. The other overload has the same
    /// arguments without it.
    /// </summary>
    bool Send(byte model, short action, IoBuffer data, Callback<Message> callback);
}
