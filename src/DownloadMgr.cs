/// <summary>
/// 下载管理
/// </summary>
public class DownloadMgr
{
    /// <summary>
    /// Called by GameMgr.Dispose; no download is held here between runs.
    /// </summary>
    public static void Dispose()
    {
    }
}
