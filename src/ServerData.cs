using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 服务器信息: one server of the setting Assets/StreamingAssets/net.json.
/// </summary>
public class ServerData
{
    /// <summary>
    /// Server type, as AddModuleType names it.
    /// </summary>
    public string name;

    /// <summary>
    /// Which server of that type, as SyncModuleTag picks it.
    /// </summary>
    public int tag;

    public string ip;

    public int port;

    public CommunicationType type = CommunicationType.SOCKET;

    public class Setting
    {
        public List<ServerData> servers = new List<ServerData>();

        /// <summary>
        /// URL LogSender posts lines to; empty when no log monitor is set up.
        /// </summary>
        public string logMonitor = "";
    }

    private static Setting s_setting;

    public static Setting Config
    {
        get
        {
            if (s_setting == null)
            {
                var path = Application.streamingAssetsPath + "/net.json";
                s_setting = File.Exists(path) ? JsonMapper.ToObject<Setting>(File.ReadAllText(path)) : new Setting();
            }
            return s_setting;
        }
    }
}
