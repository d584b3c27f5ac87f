using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using LitJson;

/// <summary>
/// 日志发送: hands log lines to a log monitor when one is set up (logMonitor in
/// Assets/StreamingAssets/net.json). A background thread posts them as JSON
/// {"client": name, "lines": [{"level", "tag", "text"}]} to that URL.
/// </summary>
public class LogSender : IDisposable
{
    private static LogSender s_instance;
    public static LogSender Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new LogSender();
            }
            return s_instance;
        }
    }

    private string clientName = "";
    private string monitor = ServerData.Config.logMonitor;
    private readonly List<Dictionary<string, string>> lines = new List<Dictionary<string, string>>();
    private Thread thread;
    private volatile bool running = true;

    /// <summary>
    /// Names this client to the log monitor.
    /// </summary>
    public void logClientName(string name)
    {
        clientName = name;
    }

    /// <summary>
    /// True when the line was handed to the monitor; false tells the caller to print it.
    /// </summary>
    public bool Msg(string level, string tag, string text)
    {
        if (string.IsNullOrEmpty(monitor))
        {
            return false;
        }
        lock (lines)
        {
            lines.Add(new Dictionary<string, string> { { "level", level }, { "tag", tag }, { "text", text } });
            if (thread == null)
            {
                thread = new Thread(Run) { IsBackground = true, Name = "log sender" };
                thread.Start();
            }
        }
        return true;
    }

    private void Run()
    {
        using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(3) })
        {
            do
            {
                Thread.Sleep(200);
                List<Dictionary<string, string>> batch;
                lock (lines)
                {
                    batch = new List<Dictionary<string, string>>(lines);
                    lines.Clear();
                }
                if (batch.Count == 0)
                {
                    continue;
                }
                var json = JsonMapper.ToJson(new Dictionary<string, object> { { "client", clientName }, { "lines", batch } });
                try
                {
                    http.PostAsync(monitor, new StringContent(json, Encoding.UTF8, "application/json")).Wait();
                }
                catch (Exception e)
                {
                    Console.WriteLine("log monitor " + monitor + ": " + e.GetBaseException().Message);
                }
            } while (running);
        }
    }

    public void Dispose()
    {
        running = false;
        s_instance = null;
    }
}
