using UnityEngine;

namespace ByteDance.Union
{
    public interface ISplashAdListener
    {
        /// <summary>
        /// Failure path with the same code and message pair as the other listeners.
        /// </summary>
        void OnError(int code, string message);

        /// <summary>
        /// 开屏广告加载完成的回调
        /// </summary>
        void OnSplashAdLoad(SplashAd ad);
    }

    /// <summary>
    /// OnAdSkip and OnAdTimeOver are separate callbacks, so code reacting to the splash ending must
    /// handle both.
    /// </summary>
    public interface ISplashAdInteractionListener
    {
        /// <summary>
        /// 当开屏广告栏被点击时发生的回调
        /// </summary>
        void OnAdClicked(int type);

        /// <summary>
        /// 开屏广告曝光时发生的回调
        /// </summary>
        void OnAdShow(int type);

        /// <summary>
        /// 开屏广告跳过时发生的回调，开屏广告点击跳过后的回调
        /// </summary>
        void OnAdSkip();

        /// <summary>
        /// 开屏广告倒计时结束时发生的回调
        /// </summary>
        void OnAdTimeOver();
    }
}
