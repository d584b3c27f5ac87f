using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// Loading is reported here, while click, show and dismiss go to the separate listener below.
    /// </summary>
    public interface IInteractionAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// 广告加载成功的回调
        /// </summary>
        void OnInteractionAdLoad(InteractionAd ad);
    }

    /// <summary>
    /// Unlike the banner and splash listeners, these callbacks carry no type argument.
    /// </summary>
    public interface IInteractionAdInteractionListener
    {
        /// <summary>
        /// 当广告栏被点击时发生的回调
        /// </summary>
        void OnAdClicked();

        /// <summary>
        /// 广告曝光时发生的回调
        /// </summary>
        void OnAdShow();

        /// <summary>
        /// 广告被关闭时发生的回调
        /// </summary>
        void OnAdDismiss();
    }
}
