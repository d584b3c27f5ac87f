/*
 * Receives the result of a draw-feed ad request: an error code with its message, or the loaded ads
 * as an IList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public interface IDrawFeedAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// 广告加载成功的回调
        /// </summary>
        void OnDrawFeedAdLoad(IList<DrawFeedAd> ads);
    }
}
