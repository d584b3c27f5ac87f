using System.IO;

public class GTools
{
    /// <summary>
    /// Creates the folders that lead to filePath, so the file can be written there.
    /// </summary>
    public static void ensureFolders(string filePath)
    {
        FileUtils.Instance.CreateDic(Path.GetDirectoryName(filePath));
    }
}
