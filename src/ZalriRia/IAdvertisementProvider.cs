/*
 * Rewarded ad operations keyed by codeId: Init takes deep-link support, an accepted image size and
 * an int orientation; loading and showing return a bool, and loaded or cached state can be queried
 * before showing.
 */
using UnityEngine;

namespace ZalriRia
{
    public interface IAdvertisementProvider
    {
        bool IsRewardAdLoaded(string codeId);

        bool IsRewardAdCached(string codeId);

        void Init(bool supportDeepLink, Vector2 imageAcceptedSize, int orientation);

        void SetRewardVideoAdListener(ICustomRewardVideoAdListener rewardVideoListener, ICustomRewardAdInteractionListener rewardAdInteractionListener);

        bool LoadRewardAd(string codeId, string userId, string rewardName, int rewardCount, string mediaExtra);

        bool ShowRewardAd(string codeId);

        void DisposeRewardAd(string codeId);
    }
}
