/*
 * Receives the result of an express ad request: an error code and message, or the loaded ads as a
 * List.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public interface IExpressAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// 广告加载成功的回调
        /// </summary>
        void OnExpressAdLoad(List<ExpressAd> ads);
    }
}
