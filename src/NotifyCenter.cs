using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using XLua;

/// <summary>
/// 通知中心: sends messages to the game's servers and hands their replies to Lua. A module's
/// messages go to the server of the type AddModuleType gave it (the first server of the setting
/// when none), of the tag SyncModuleTag gave that type. A reply goes to the oldest Lua callback
/// waiting on its module and action; a message nobody waits for goes to CSCallLuaFun under the
/// action's alias. Actions tagged by AddActionTag (and heartbeats) are handled in C# only, so no
/// Lua callback waits on them. The callbacks waiting on a lost connection are dropped.
/// </summary>
public class NotifyCenter : IDisposable, IReceptor
{
    private static NotifyCenter s_instance;
    public static NotifyCenter Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new NotifyCenter();
            }
            return s_instance;
        }
    }

    private class Link
    {
        public ServerData server;
        public ICommunication comm;
        public ISendWrapper diligent;
        public ISendWrapper lazy;
    }

    private readonly Dictionary<int, string> moduleServers = new Dictionary<int, string>();
    private readonly Dictionary<string, int> serverTags = new Dictionary<string, int>();
    private readonly Dictionary<string, Link> links = new Dictionary<string, Link>();
    private readonly HashSet<int> lazyActions = new HashSet<int>();
    private readonly HashSet<int> actionTags = new HashSet<int>();
    private readonly Dictionary<int, Queue<Action<LuaTable>>> luaCallbacks = new Dictionary<int, Queue<Action<LuaTable>>>();
    private bool offline;

    private NotifyCenter()
    {
        AddActionTag(NetConstants.SYS_MODULE, HeartRequest.MSG_ID);
    }

    private static int Key(int module, int action)
    {
        return module << 16 | (ushort)action;
    }

    /// <summary>
    /// Called every frame on the main thread by LuaMgr.
    /// </summary>
    public void Tick()
    {
        InstructionBrideg.Instance.Run();
    }

    public void AddSendLazyActionId(int action)
    {
        lazyActions.Add(action);
    }

    public void AddActionTag(int module, int action)
    {
        lock (actionTags)
        {
            actionTags.Add(Key(module, action));
        }
    }

    public void PutModuleServer(int module, string serverType)
    {
        moduleServers[module] = serverType;
    }

    /// <summary>
    /// Picks the server of serverType with serverTag; a connection to another one is closed
    /// and the replies waiting on it are given up.
    /// </summary>
    public void SyncModuleServerTag(string serverType, int serverTag)
    {
        serverTags[serverType] = serverTag;
        Link link;
        if (links.TryGetValue(serverType, out link) && link.server.tag != serverTag)
        {
            Close(link);
            links.Remove(serverType);
            Drop(serverType);
        }
    }

    public bool Send(int module, int action, DefMessage msg)
    {
        var link = GetLink(ServerType(module));
        if (link == null)
        {
            return false;
        }
        if (msg.callback != null && !Tagged(module, action))
        {
            Queue<Action<LuaTable>> q;
            if (!luaCallbacks.TryGetValue(Key(module, action), out q))
            {
                luaCallbacks[Key(module, action)] = q = new Queue<Action<LuaTable>>();
            }
            q.Enqueue(msg.callback);
        }
        var d = new InstructData { module = (byte)module, action = (short)action, message = msg, data = new IoBuffer().WriteMessage(msg) };
        return (lazyActions.Contains(action) ? link.lazy : link.diligent).Send(d);
    }

    /// <summary>
    /// Connects to the servers of the modules' types.
    /// </summary>
    public void Online()
    {
        offline = false;
        foreach (var type in new HashSet<string>(moduleServers.Values)) GetLink(type);
        foreach (var link in links.Values) link.comm.Connect(NetConstants.CONNECT_TIMEOUT);
    }

    /// <summary>
    /// Closes the connections until Online; replies not yet received are given up.
    /// </summary>
    public void Offline()
    {
        offline = true;
        foreach (var link in links.Values) link.comm.CannelConnect();
        luaCallbacks.Clear();
    }

    public void Logout()
    {
        Offline();
        foreach (var link in links.Values) Close(link);
        links.Clear();
    }

    /// <summary>
    /// Tries a TCP connection; callback gets 1 when it opens, 0 when not, on the main thread.
    /// </summary>
    public void NetTest(string ip, int port, Action<int> callback)
    {
        new Thread(() =>
        {
            int ok = 0;
            try
            {
                using (var c = new TcpClient())
                {
                    ok = c.ConnectAsync(ip, port).Wait(NetConstants.CONNECT_TIMEOUT) ? 1 : 0;
                }
            }
            catch (Exception)
            {
            }
            InstructionBrideg.Instance.Post(() => callback(ok));
        }) { IsBackground = true }.Start();
    }

    /// <summary>
    /// The server type of a module's messages: the first server's when AddModuleType gave none.
    /// </summary>
    private string ServerType(int module)
    {
        string type;
        var servers = ServerData.Config.servers;
        return moduleServers.TryGetValue(module, out type) ? type : servers.Count > 0 ? servers[0].name : "";
    }

    private Link GetLink(string type)
    {
        var servers = ServerData.Config.servers;
        Link link;
        if (links.TryGetValue(type, out link))
        {
            return link;
        }
        int tag;
        var server = servers.Find(s => s.name == type && (!serverTags.TryGetValue(type, out tag) || s.tag == tag));
        if (server == null || server.type != CommunicationType.SOCKET)
        {
            _l.e("no {0} server for [{1}]", server == null ? "" : server.type.ToString(), type);
            return null;
        }
        link = new Link { server = server, comm = new SocketCommunication { lost = () => InstructionBrideg.Instance.Post(() => Drop(type)) } };
        link.comm.Init(server, this);
        link.diligent = new SendWrapper(link.comm, SendAdapteType.DILIGENT);
        link.lazy = new SendWrapper(link.comm, SendAdapteType.LAZY);
        if (!offline)
        {
            link.comm.Connect(NetConstants.CONNECT_TIMEOUT);
        }
        links[type] = link;
        return link;
    }

    /// <summary>
    /// Main thread: the replies to what went out on the lost connection of type never come.
    /// </summary>
    private void Drop(string type)
    {
        foreach (var key in new List<int>(luaCallbacks.Keys))
        {
            if (ServerType(key >> 16) == type)
            {
                luaCallbacks.Remove(key);
            }
        }
    }

    private static void Close(Link link)
    {
        link.lazy.Dispose();
        link.diligent.Dispose();
        link.comm.Dispose();
    }

    /// <summary>
    /// Network thread: decodes the body; all but the C#-handled ones go to the main thread.
    /// </summary>
    void IReceptor.ReceiveData(InstructData instructData)
    {
        try
        {
            instructData.message = instructData.data.ReadMessage(instructData.action, instructData.data.Remaining);
        }
        catch (Exception e)
        {
            _l.e(e);
            return;
        }
        if (!Tagged(instructData.module, instructData.action))
        {
            ((IReceptor)this).NotifyHandle(instructData);
        }
    }

    private bool Tagged(int module, int action)
    {
        lock (actionTags)
        {
            return actionTags.Contains(Key(module, action));
        }
    }

    void IReceptor.NotifyHandle(InstructData instructData)
    {
        InstructionBrideg.Instance.Notify(instructData);
    }

    /// <summary>
    /// Main thread: hands a received message to Lua as a table.
    /// </summary>
    internal void Dispatch(InstructData d)
    {
        if (LuaMgr.IS_LUA_DISPOSE)
        {
            return;
        }
        Queue<Action<LuaTable>> q;
        var callback = luaCallbacks.TryGetValue(Key(d.module, d.action), out q) && q.Count > 0 ? q.Dequeue() : null;
        var table = DefMessage.ConvLua(d.message);
        if (callback != null)
        {
            callback(table);
        }
        else
        {
            LuaMgr.Instance.Call2Lua(MessageMgr.Instance.GetAlias(d.action), table);
        }
        table.Dispose();
    }

    public void Dispose()
    {
        Logout();
        s_instance = null;
    }
}
