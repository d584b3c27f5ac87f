using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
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

    internal class Setting
    {
        public List<ServerData> servers = new List<ServerData>();

        /// <summary>
        /// URL LogSender posts lines to; empty when no log monitor is set up.
        /// </summary>
        public string logMonitor = "";
    }

    private static Setting s_setting;

    internal static Setting Config
    {
        get
        {
            if (s_setting == null)
            {
                var path = Application.streamingAssetsPath + "/net.json";
                var options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
                s_setting = File.Exists(path) ? JsonSerializer.Deserialize<Setting>(File.ReadAllText(path), options) : new Setting();
            }
            return s_setting;
        }
    }
}
