using System;

/// <summary>
/// 通知中心: sends messages to the game's servers and hands their replies to Lua.
/// </summary>
public class NotifyCenter : IDisposable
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

    /// <summary>
    /// Called every frame on the main thread by LuaMgr.
    /// </summary>
    public void Tick()
    {
    }

    public void Dispose()
    {
        s_instance = null;
    }
}
