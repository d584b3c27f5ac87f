/*
 * Banner ad callbacks: one reports a failed load as a code and message or hands back the loaded
 * ad; the other reports clicks and impressions, each with an int type.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public interface IBannerAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// 广告加载回调接口，data是广告数据
        /// </summary>
        void OnBannerAdLoad(BannerAd ad);
    }

    public interface IBannerAdInteractionListener
    {
        /// <summary>
        /// 当广告栏被点击时发生的回调
        /// </summary>
        void OnAdClicked(int type);

        /// <summary>
        /// 广告曝光时发生的回调
        /// </summary>
        void OnAdShow(int type);
    }
}
