/*
 * Keeps one TCP link to a ServerData endpoint open on a background keeper thread, which reopens it
 * every RECONNECT_TIME while closed, sends a heartbeat once nothing has been sent for HEART_TIME,
 * and closes it once nothing has arrived for HEART_TIMEOUT. Send frames the data, queues it in
 * pending under sync and writes the queue once a stream exists. Each opened client gets its own
 * receive thread that hands frames to the receptor. Close and Flush run under sync in every
 * caller, and Close acts only on the current client.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// TCP连接 (CommunicationType.SOCKET), frames as IoBuffer lays them out. While the connection is
/// wanted (Connect until CannelConnect) a keep-alive thread opens it, sends heartbeats and opens it
/// again after a loss, which it tells through lost; frames sent meanwhile wait and go out once it is open.
/// </summary>
internal class SocketCommunication : ICommunication
{
    private ServerData server;
    private IReceptor receptor;
    private TcpClient client;
    private NetworkStream stream;
    /// <summary>
    /// Guards client, stream and pending across the caller's, keeper and receive threads.
    /// </summary>
    private readonly object sync = new object();
    private readonly List<byte[]> pending = new List<byte[]>();
    private readonly AutoResetEvent wake = new AutoResetEvent(false);
    private volatile bool wanted;
    private volatile bool disposed;
    private int connectTimeout = NetConstants.CONNECT_TIMEOUT;
    private long lastReceive;
    private long lastSend;
    private Thread keeper;

    /// <summary>
    /// Called on the thread that finds the open connection lost (not on CannelConnect).
    /// </summary>
    public Action lost;

    public void Init(ServerData serverInfo, IReceptor receptor)
    {
        this.server = serverInfo;
        this.receptor = receptor;
    }

    public void Connect(int connectTimeout)
    {
        this.connectTimeout = connectTimeout;
        wanted = true;
        // The keeper is started once per instance; later Connect calls only set wanted and wake
        // it.
        if (keeper == null)
        {
            keeper = new Thread(Keep) { IsBackground = true, Name = "net " + server.name };
            keeper.Start();
        }
        wake.Set();
    }

    /// <summary>
    /// Closes the connection and drops what waits to be sent; nothing opens it until Connect.
    /// </summary>
    public void CannelConnect()
    {
        wanted = false;
        lock (sync)
        {
            // wanted is already false here, so this Close does not raise lost.
            Close(client);
            pending.Clear();
        }
        wake.Set();
    }

    public bool Send(byte module, short action, IoBuffer data)
    {
        var frame = IoBuffer.Frame(module, action, data);
        lock (sync)
        {
            if (disposed)
            {
                return false;
            }
            pending.Add(frame);
            // With no stream, Flush returns at once and the frame waits in pending until Open
            // flushes it.
            Flush();
        }
        return true;
    }

    public void Dispose()
    {
        // Set first so Send refuses new frames and the keeper loop ends on its next pass.
        disposed = true;
        CannelConnect();
    }

    private void Flush()
    {
        if (stream == null)
        {
            return;
        }
        try
        {
            // pending is cleared only after every frame is written; on an exception the whole list
            // stays for the next open.
            foreach (var frame in pending) stream.Write(frame);
            pending.Clear();
            lastSend = Environment.TickCount64;
        }
        catch (Exception e)
        {
            _l.w("send to {0} failed: {1}", server.name, e.Message);
            // A null stream makes the keeper reopen on its next pass, and the wake makes that pass
            // run now.
            Close(client);
            wake.Set();
        }
    }

    private void Close(TcpClient c)
    {
        // A receive thread of an older client that ends late finds c != client and leaves the
        // newer connection alone.
        if (c != null && c == client)
        {
            client.Dispose();
            client = null;
            stream = null;
            if (wanted)
            {
                lost();
            }
        }
    }

    private void Keep()
    {
        while (!disposed)
        {
            long now = Environment.TickCount64;
            // Checked in order: reopen when closed, close on a silent server, heartbeat when idle;
            // one action per pass.
            if (wanted && stream == null)
            {
                Open();
            }
            else if (stream != null && now - lastReceive > NetConstants.HEART_TIMEOUT)
            {
                _l.w("{0}: no heartbeat answer, connecting again", server.name);
                lock (sync) Close(client);
                // Skips the wait, so the next pass sees a null stream and reopens at once.
                continue;
            }
            else if (stream != null && now - lastSend >= NetConstants.HEART_TIME)
            {
                Send(NetConstants.SYS_MODULE, HeartRequest.MSG_ID, new IoBuffer().WriteMessage(new HeartRequest()));
            }
            // Waits RECONNECT_TIME between open attempts, or a fifth of HEART_TIME while open so
            // both heartbeat checks run several times per interval; wake ends the wait early.
            wake.WaitOne(stream == null ? NetConstants.RECONNECT_TIME : NetConstants.HEART_TIME / 5);
        }
    }

    private void Open()
    {
        var c = new TcpClient { NoDelay = true };
        try
        {
            if (!c.ConnectAsync(server.ip, server.port).Wait(connectTimeout))
            {
                throw new TimeoutException();
            }
        }
        catch (Exception e)
        {
            _l.w("connect {0} {1}:{2} failed: {3}", server.name, server.ip, server.port, e.GetBaseException().Message);
            c.Dispose();
            return;
        }
        lock (sync)
        {
            // CannelConnect or Dispose may have run during the blocking connect; the new client is
            // then thrown away.
            if (!wanted || disposed)
            {
                c.Dispose();
                return;
            }
            client = c;
            stream = c.GetStream();
            // Starts the heartbeat timeout from this opening rather than from the previous
            // connection's last frame.
            lastReceive = Environment.TickCount64;
            new Thread(() => Receive(c)) { IsBackground = true, Name = "net receive " + server.name }.Start();
            Flush();
        }
    }

    private void Receive(TcpClient c)
    {
        try
        {
            var s = c.GetStream();
            byte module;
            short action;
            IoBuffer body;
            while (IoBuffer.ReadFrame(s, out module, out action, out body))
            {
                lastReceive = Environment.TickCount64;
                var d = new InstructData { module = module, action = action, data = body };
                receptor.ReceiveData(d);
            }
        }
        catch (Exception e)
        {
            // After Close, client is null or newer, so errors from a socket closed on purpose are
            // not logged.
            if (c == client)
            {
                _l.w("{0} lost: {1}", server.name, e.Message);
            }
        }
        // Does nothing if c is no longer current; the wake lets the keeper reopen without waiting.
        lock (sync) Close(c);
        wake.Set();
    }
}
