using System.Collections.Generic;
using System.Threading;

/// <summary>
/// 发送策略: DILIGENT hands each instruction to the connection at once; LAZY holds them for
/// NetConstants.MERGE_PACKECT_TIME from the first one held, then sends them in one merge frame
/// (module SYS_MODULE, action MERGE_ACTION, body their frames back to back).
/// </summary>
internal class SendWrapper : ISendWrapper
{
    private readonly ICommunication comm;
    private readonly SendAdapteType type;
    private readonly List<InstructData> held = new List<InstructData>();
    private Timer timer;

    public SendWrapper(ICommunication comm, SendAdapteType type)
    {
        this.comm = comm;
        this.type = type;
    }

    public bool Send(InstructData d)
    {
        if (type == SendAdapteType.DILIGENT)
        {
            return comm.Send(d.module, d.action, d.data);
        }
        lock (held)
        {
            held.Add(d);
            if (timer == null)
            {
                timer = new Timer(Flush, null, NetConstants.MERGE_PACKECT_TIME, Timeout.Infinite);
            }
        }
        return true;
    }

    private void Flush(object state)
    {
        var body = new IoBuffer();
        lock (held)
        {
            if (held.Count == 0)
            {
                return;
            }
            foreach (var d in held)
            {
                var frame = IoBuffer.Frame(d.module, d.action, d.data);
                body.WriteBytes(frame, 0, frame.Length);
            }
            held.Clear();
            timer?.Dispose();
            timer = null;
            comm.Send(NetConstants.SYS_MODULE, NetConstants.MERGE_ACTION, body);
        }
    }

    public void Dispose()
    {
        lock (held)
        {
            timer?.Dispose();
            timer = null;
            held.Clear();
        }
    }
}
