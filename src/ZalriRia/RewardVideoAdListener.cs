/*
 * Receives the load results of one LoadRewardAd call. It passes each result first to the provider,
 * which updates its entry, and then to the game's reward video listener if one is set. The
 * provider identifies the load by this listener object, so each instance stays tied to one call.
 * When an ad arrives, it gets its own interaction and download listeners, carrying the game
 * interaction listener captured at load time.
 */
using ByteDance.Union;
using ZalriRia;
using UnityEngine;

namespace ZalriRia {
    public class RewardVideoAdListener : IRewardVideoAdListener {
        private ICustomRewardVideoAdListener customRewardVideoAdListener;
        private ICustomRewardAdInteractionListener customRewardAdInteractionListener;

        private string codeId;

        private ByteDanceUnionAdsProvider adsProvider;

        public RewardVideoAdListener(ByteDanceUnionAdsProvider adsProvider, string codeId,
            ICustomRewardVideoAdListener customRewardVideoAdListener,
            ICustomRewardAdInteractionListener customRewardAdInteractionListener) {
            this.adsProvider = adsProvider;
            this.codeId = codeId;
            this.customRewardVideoAdListener = customRewardVideoAdListener;
            this.customRewardAdInteractionListener = customRewardAdInteractionListener;
        }

        public void OnError(int code, string message) {
            Debug.LogError("OnRewardError:" + message + ",code:" + code);
            
            // The entry is removed before the game is told. IsRewardAdLoaded is already false
            // inside the game's error callback, unless the id was loaded again meanwhile.
            adsProvider.OnRewardVideoLoadError(codeId, code, message, this);
            
            if (customRewardVideoAdListener != null) {
                customRewardVideoAdListener.OnRewardVideoLoadError(codeId, code, message);
            }
        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad) {
            Debug.Log("OnRewardVideoAdLoad");
            // The listeners are attached before the provider sees the ad. A superseded ad is still
            // disposed there.
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(codeId, customRewardAdInteractionListener, adsProvider, ad));
            ad.SetDownloadListener(new AppDownloadListener(adsProvider));
            
            // The ad is stored before the game hears about it, so ShowRewardAd already works
            // inside the game's load callback.
            adsProvider.OnRewardVideoAdLoad(codeId, ad, this);
            
            if (customRewardVideoAdListener != null) {
                customRewardVideoAdListener.OnRewardVideoAdLoad(codeId);
            }
        }

        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad) {
        }

        public void OnRewardVideoCached() {
            Debug.Log("OnRewardVideoCached");
            
            // The Cached state is recorded first, so IsRewardAdCached is true inside the game's
            // callback, unless the id was loaded again.
            adsProvider.OnRewardVideoCached(codeId, this);
            
            if (customRewardVideoAdListener != null) {
                customRewardVideoAdListener.OnRewardVideoCached(codeId);
            }
        }
    }
}
