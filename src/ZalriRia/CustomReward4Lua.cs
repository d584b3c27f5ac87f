/*
 * Callback contracts implemented in Lua and bound through CSharpCallLua for rewarded video ads,
 * with every callback carrying the ad codeId. One reports load errors, loads, express loads and
 * caching; the other reports showing, bar clicks, closing, completion, video errors and reward
 * verification with amount and name.
 */
using System;
using UnityEngine;
using XLua;

namespace ZalriRia
{
    [CSharpCallLua]
    public interface ICustomRewardAdInteractionListener
    {
        void OnAdShow(string codeId);

        void OnAdVideoBarClick(string codeId);

        void OnAdClose(string codeId);

        void OnVideoComplete(string codeId);

        void OnVideoError(string codeId);

        void OnRewardVerify(string codeId, bool rewardVerify, int rewardAmount, string rewardName);
    }

    [CSharpCallLua]
    public interface ICustomRewardVideoAdListener
    {
        void OnRewardVideoLoadError(string codeId, int errCode, String message);

        void OnRewardVideoAdLoad(string codeId);

        void OnExpressRewardVideoAdLoad(string codeId);

        void OnRewardVideoCached(string codeId);
    }
}
