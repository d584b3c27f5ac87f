using System;

/// <summary>
/// 日志发送: hands log lines to a log monitor when one is set up.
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
        return false;
    }

    public void Dispose()
    {
        s_instance = null;
    }
}
