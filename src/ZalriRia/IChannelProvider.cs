/*
 * Channel attribution contract: install info is requested with a timeout in seconds and handed to
 * a Lua-callable callback as a channel id plus bind data. Wake-up data is stored and read back as
 * the same pair, and registration and effect points are reported.
 */
using UnityEngine;
using XLua;

namespace ZalriRia
{
    [CSharpCallLua]
    public delegate void OnChannelInfoReterive(string channelId, string bindData);

    public interface IChannelProvider
    {
        /// <summary>
        /// 初始化
        /// </summary>
        void Initialize();

        /// <summary>
        /// 获取渠道商安装信息
        /// </summary>
        /// <param name="timeoutSeconds">获取渠道商安装信息超时时间</param>
        /// <param name="onChannelInfoReterive">获取渠道商安装信息成功回调</param>
        void GetChannelInstallInfo(int timeoutSeconds, OnChannelInfoReterive onChannelInfoReterive);

        void SetWakeupInfo(string channelId, string bindData);

        string GetWakeupChannelId();

        string GetWakeupBindData();

        void ReportRegister();

        void ReportEffectPoint(string effectPoint, int data);
    }
}
