/*
 * Receives the result of a feed ad request: an error code and message, or the loaded ads as an
 * IList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public interface IFeedAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// 广告加载成功的回调
        /// </summary>
        void OnFeedAdLoad(IList<FeedAd> ads);
    }
}
