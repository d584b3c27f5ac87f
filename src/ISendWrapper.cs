/*
 * Disposable sender for instruction data; Send reports success or failure as a bool.
 */
using System;

internal interface ISendWrapper :
    IDisposable // 实现释放接口
{
    bool Send(InstructData instructData);
}
