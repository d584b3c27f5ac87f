/*
 * Receives playback events for one loaded ByteDance reward ad and passes each to the game's
 * interaction listener, adding the ad's code id. RewardVideoAdListener creates one per ad, so it
 * holds that ad object. Close and complete first ask the provider to dispose of the ad and remove
 * its entry, matching by this ad so that a newer ad for the same id is left alone. The game
 * listener may be null, and each forward checks for it. The provider, however, is used without a
 * check.
 */
using System;
using ByteDance.Union;
using ZalriRia;
using UnityEngine;

namespace ZalriRia {
    public class RewardAdInteractionListener : IRewardAdInteractionListener {
        private ByteDanceUnionAdsProvider adsProvider;
        private ICustomRewardAdInteractionListener customRewardAdInteractionListener;

        private String codeId;
        private RewardVideoAd ad;

        public RewardAdInteractionListener(String codeId, ICustomRewardAdInteractionListener customRewardAdInteractionListener,
            ByteDanceUnionAdsProvider adsProvider, RewardVideoAd ad) {
            this.codeId = codeId;
            this.customRewardAdInteractionListener = customRewardAdInteractionListener;
            this.adsProvider = adsProvider;
            this.ad = ad;
        }

        public void OnAdShow() {
            Debug.Log("rewardVideoAd show");
            if (customRewardAdInteractionListener != null) {
                customRewardAdInteractionListener.OnAdShow(codeId);
            }
        }

        public void OnAdVideoBarClick() {
            Debug.Log("rewardVideoAd bar click");
            if (customRewardAdInteractionListener != null) {
                customRewardAdInteractionListener.OnAdVideoBarClick(codeId);
            }
        }

        public void OnAdClose() {
            Debug.Log("rewardVideoAd close");
            
            // The provider is told before the game, so inside the game's close callback
            // IsRewardAdLoaded is already false for this id, unless the id was loaded again.
            adsProvider.OnRewardVedioClosed(codeId, ad);
            
            if (customRewardAdInteractionListener != null) {
                customRewardAdInteractionListener.OnAdClose(codeId);
            }
        }

        public void OnVideoComplete() {
            Debug.Log("rewardVideoAd complete");
            
            // Follows the same order as close. Whichever of the two runs second finds no matching
            // entry in the provider.
            adsProvider.OnRewardVedioCompleted(codeId, ad);
            
            if (customRewardAdInteractionListener != null) {
                customRewardAdInteractionListener.OnVideoComplete(codeId);
            }
        }

        /// <summary>
        /// A playback error leaves the provider entry in place; only close or completion removes
        /// it.
        /// </summary>
        public void OnVideoError() {
            Debug.LogError("rewardVideoAd error");
            if (customRewardAdInteractionListener != null) {
                customRewardAdInteractionListener.OnVideoError(codeId);
            }
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName) {
            Debug.Log("verify:" + rewardVerify + " amount:" + rewardAmount + " name:" + rewardName);
            if (customRewardAdInteractionListener != null) {
                customRewardAdInteractionListener.OnRewardVerify(codeId, rewardVerify, rewardAmount, rewardName);
            }
        }
    }
}
