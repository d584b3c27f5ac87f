/*
 * Receives the result of a native ad request; success passes a raw AndroidJavaObject together with
 * the wrapped ad.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public interface INativeAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// 广告加载回调接口，data是广告数据
        /// </summary>
        void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
    }
}
