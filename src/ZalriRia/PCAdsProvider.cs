/*
 * Reward-ad provider with no SDK behind it. Every id counts as loaded and cached, loading reports
 * cached at once, and showing grants a reward and closes immediately. SetRewardVideoAdListener
 * must come before LoadRewardAd or ShowRewardAd, because both call the stored listeners without
 * checking for null.
 */
using ZalriRia;
using UnityEngine;

namespace ZalriRia {
    public class PCAdsProvider: IAdvertisementProvider {
        private ICustomRewardVideoAdListener customRewardVideoAdListener;
        private ICustomRewardAdInteractionListener customRewardAdInteractionListener;
        public void DisposeRewardAd(string codeId) {
            
        }

        public void Init(bool supportDeepLink, Vector2 imageAcceptedSize, int orientation) {
        }

        public bool IsRewardAdCached(string codeId) {
            return true;
        }

        public bool IsRewardAdLoaded(string codeId) {
            return true;
        }

        public bool LoadRewardAd(string codeId, string userId, string rewardName, int rewardCount, string mediaExtra) {
            customRewardVideoAdListener.OnRewardVideoCached(codeId);

            return true;
        }

        public void SetRewardVideoAdListener(ICustomRewardVideoAdListener rewardVideoListener,
            ICustomRewardAdInteractionListener rewardAdInteractionListener) {
            customRewardVideoAdListener = rewardVideoListener;
            customRewardAdInteractionListener = rewardAdInteractionListener;
        }

        public bool ShowRewardAd(string codeId) {
            // The reward is always reported as verified with amount 1 and name PCReward, and then
            // the close callback follows, in that order.
            customRewardAdInteractionListener.OnRewardVerify(codeId, true, 1, "PCReward");
            customRewardAdInteractionListener.OnAdClose(codeId);
            return true;
        }
    }
}
