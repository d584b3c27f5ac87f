/*
 * Singleton facade that Lua can call, forwarding every reward-ad request to a single provider
 * object. The provider field starts null, and only DisposeRewardAd checks for that.
 * LoadAdsProvider must therefore run before any other forwarding call. The singleton is created on
 * first access to Instance.
 */
using System;
using ZalriRia;
using UnityEngine;
using XLua;

namespace ZalriRia {
    [LuaCallCSharp(GenFlag.No)]
    public class AdvertisementUtil : IAdvertisementProvider {
        private IAdvertisementProvider advertisementProvider;

        private static AdvertisementUtil s_instance;

        private AdvertisementUtil() {
        }

        public static AdvertisementUtil Instance {
            get {
                if (s_instance == null) {
                    s_instance = new AdvertisementUtil();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Whatever type is passed, this creates a new ByteDance provider with default settings and
        /// no listeners. Init and SetRewardVideoAdListener must be called again afterwards, and ads
        /// held by the previous provider can no longer be reached from here.
        /// </summary>
        public void LoadAdsProvider(int type) {
            advertisementProvider = new ByteDanceUnionAdsProvider();
        }

        public bool IsRewardAdLoaded(String codeId) {
            return advertisementProvider.IsRewardAdLoaded(codeId);
        }

        public bool IsRewardAdCached(String codeId) {
            return advertisementProvider.IsRewardAdCached(codeId);
        }

        public void Init(bool supportDeepLink, Vector2 imageAcceptedSize, int orientation) {
            advertisementProvider.Init(supportDeepLink, imageAcceptedSize, orientation);
        }

        public void SetRewardVideoAdListener(ICustomRewardVideoAdListener rewardVideoListener,
            ICustomRewardAdInteractionListener rewardAdInteractionListener) {
            advertisementProvider.SetRewardVideoAdListener(rewardVideoListener, rewardAdInteractionListener);
        }

        public bool LoadRewardAd(String codeId, String userId, String rewardName, int rewardCount, String mediaExtra) {
            return advertisementProvider.LoadRewardAd(codeId, userId, rewardName, rewardCount, mediaExtra);
        }

        public bool ShowRewardAd(String codeId) {
            return advertisementProvider.ShowRewardAd(codeId);
        }

        public void DisposeRewardAd(string codeId) {
            // The null-conditional call makes disposing before any provider is loaded do nothing.
            advertisementProvider?.DisposeRewardAd(codeId);
        }
    }
}
