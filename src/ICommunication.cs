/*
 * Transport contract: it is given server data and a receptor, then connected, used to send, and
 * disposed.
 */
using System;

internal interface ICommunication :
    IDisposable // 实现释放接口
{
    void Init(ServerData serverInfo, IReceptor receptor);
    void Connect(int connectTimeout);
    void CannelConnect();
    bool Send(byte module, short action, IoBuffer data);
}
