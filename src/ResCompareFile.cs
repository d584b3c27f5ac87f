using UnityEngine;

public class ResCompareFile
{
    public string resOwne; //资源负责人
    public string name; //资源名称
    public string fileName; //资源文件名
    public long androidFileSize; // 安卓资源大小
    public long iosFileSize; // ios资源大小
    public string androidMd5; //安卓资源md5
    public string iosMd5; //ios资源md5
    public string resType; //资源类型

    /// <summary>
    /// Stamped once at construction, with month, day and time but no year.
    /// </summary>
    public string addTime = System.DateTime.Now.ToString("MM-dd HH:mm:ss");
}
