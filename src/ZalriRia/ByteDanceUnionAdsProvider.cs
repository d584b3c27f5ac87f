/*
 * Manages ByteDance Union reward video ads. It keeps one entry per code id in rewardAdDict, and
 * the entry's state moves from Loading to Loaded or Cached as SDK callbacks arrive. LoadRewardAd
 * adds the entry and hands the SDK a RewardVideoAdListener made for that single load. That
 * listener, and the RewardAdInteractionListener it attaches to each ad, report back through the On
 * methods here that take a listener or an ad. Load callbacks find their entry by listener and
 * playback callbacks by ad object, so events from a superseded load or ad leave the current entry
 * alone. Init and SetRewardVideoAdListener must run before LoadRewardAd, which reads the slot
 * settings and the game listeners.
 */
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.UI;

namespace ZalriRia {
    public class ByteDanceUnionAdsProvider : IAdvertisementProvider {
        private AndroidJavaObject activity;
        private ByteDance.Union.AdNative adNative;

        private bool supportDeepLink;
        private Vector2 imageAcceptedSize;
        private ByteDance.Union.AdOrientation orientation;
        
        private ICustomRewardVideoAdListener customRewardVideoAdListener;
        private ICustomRewardAdInteractionListener customRewardAdInteractionListener;
        
        /// <summary>
        /// Keyed by code id. An id is present from LoadRewardAd until one of the removing methods
        /// runs, so IsRewardAdLoaded is true even while the ad is still loading.
        /// </summary>
        private Dictionary<string, ByteDanceRewardAdsInstance> rewardAdDict = new Dictionary<string, ByteDanceRewardAdsInstance>();
        
        /// <summary>
        /// Created on first use. LoadRewardAd is the only reader.
        /// </summary>
        private ByteDance.Union.AdNative AdNative {
            get {
                if (adNative == null) {
                    adNative = ByteDance.Union.SDK.CreateAdNative();
                }

                return adNative;
            }
        }

        public AndroidJavaObject GetActivity() {
            // Looked up once and then cached, so later calls return the same Java object.
            if (activity == null) {
                AndroidJavaClass jc = new AndroidJavaClass("com.telroro.game.wxysq.UnityPlayerActivity");
                activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            return activity;
        }

        public bool IsRewardAdLoaded(string codeId) {
            return rewardAdDict.ContainsKey(codeId);
        }

        public bool IsRewardAdCached(string codeId) {
            if (rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance)) {
                // Only OnRewardVideoCached sets Cached. A later OnRewardVideoAdLoad for the same
                // load sets the state back to Loaded.
                return rewardAdsInstance.AdsState == AdsState.Cached;
            }

            return false;
        }

        public void Init(bool supportDeepLink, Vector2 imageAcceptedSize, int orientation) {
            this.supportDeepLink = supportDeepLink;
            this.imageAcceptedSize = imageAcceptedSize;
            // The caller's int must be a value of the SDK's AdOrientation, because it is cast
            // without a check.
            this.orientation = (ByteDance.Union.AdOrientation)orientation;
        }

        public void SetRewardVideoAdListener(ICustomRewardVideoAdListener rewardVideoListener,
            ICustomRewardAdInteractionListener rewardAdInteractionListener) {
            customRewardVideoAdListener = rewardVideoListener;
            customRewardAdInteractionListener = rewardAdInteractionListener;
        }

        public void DisposeRewardAd(string codeId) {
            // Null and empty ids return early, since a null key would make the dictionary lookup
            // throw ArgumentNullException.
            if (codeId == null || codeId.Length <= 0) {
                return;
            }
            
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance)) {
                return;
            }
            
            // Ads stays null until OnRewardVideoAdLoad, so an entry that is still loading is
            // removed without disposing anything.
            if (rewardAdsInstance.Ads != null) {
                rewardAdsInstance.Ads.Dispose();
            }
            
            rewardAdDict.Remove(codeId);
        }

        public bool LoadRewardAd(string codeId, string userId, string rewardName, int rewardCount, string mediaExtra) {
            Debug.Log("start load reward ad:" + codeId);

            // An existing entry for this id is disposed and replaced. Callbacks from the earlier
            // load carry another listener, so they find no entry of theirs.
            if (IsRewardAdLoaded(codeId)) {
                Debug.LogError("reward code id already load:" + codeId);
                DisposeRewardAd(codeId);
            }
            
            // The image size and the express size both come from the Init size, truncated toward
            // zero: 1080.7 by 1920.4 becomes 1080 by 1920.
            ByteDance.Union.AdSlot adSlot = new ByteDance.Union.AdSlot.Builder()
                .SetCodeId(codeId)
                .SetSupportDeepLink(supportDeepLink)
                .SetImageAcceptedSize((int) imageAcceptedSize.x, (int) imageAcceptedSize.y)
                .SetExpressViewAcceptedSize((int) imageAcceptedSize.x, (int) imageAcceptedSize.y)
                .SetRewardName(rewardName)
                .SetRewardAmount(rewardCount)
                .SetUserID(userId)
                .SetMediaExtra(mediaExtra)
                .SetOrientation(orientation)
                .Build();

            ByteDanceRewardAdsInstance rewardAdsInstance = new ByteDanceRewardAdsInstance();
            rewardAdsInstance.AdsState = AdsState.Loading;
            // Later callbacks are compared against this fresh per-call listener, which is how this
            // load is told apart from an earlier one with the same id.
            rewardAdsInstance.Listener = new RewardVideoAdListener(this, codeId, this.customRewardVideoAdListener, this.customRewardAdInteractionListener);
            // The entry is added before the SDK call, so a callback raised during
            // LoadRewardVideoAd already finds it.
            rewardAdDict.Add(codeId, rewardAdsInstance);
            
            AdNative.LoadRewardVideoAd(adSlot, rewardAdsInstance.Listener);
            
            // Always returns true. Failures arrive later through OnRewardVideoLoadError.
            return true;
        }

        public void OnRewardVideoError(string codeId) {
            // Unlike the load and playback callbacks, this matches by id alone, so it removes
            // whichever entry currently holds the id.
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance)) {
                _l.e("【OnRewardVideoError】fatal error, reward instance does not exist, code id:{0}", codeId);
                return;
            }

            if (rewardAdsInstance.Ads != null) {
                rewardAdsInstance.Ads.Dispose();
            }
            
            rewardAdDict.Remove(codeId);
        }

        public void OnRewardVedioDownloadFailed(string codeId) {
            // Uses the same id-only match and removal as OnRewardVideoError.
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance)) {
                _l.e("【OnRewardVedioDownloadFailed】fatal error, reward instance does not exist, code id:{0}", codeId);
                return;
            }

            if (rewardAdsInstance.Ads != null) {
                rewardAdsInstance.Ads.Dispose();
            }
            
            rewardAdDict.Remove(codeId);
        }

        public void OnRewardVideoLoadError(string codeId, int errCode, string message, RewardVideoAdListener listener) {
            // The listener check stops an error from a superseded load from removing the newer
            // entry.
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance) || rewardAdsInstance.Listener != listener) {
                _l.e("【OnRewardVideoLoadError】fatal error, reward instance does not exist, code id:{0}", codeId);
                return;
            }

            rewardAdDict.Remove(codeId);
        }

        public void OnRewardVideoCached(string codeId, RewardVideoAdListener listener) {
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance) || rewardAdsInstance.Listener != listener) {
                _l.e("【CacheRewardAdInstance】fatal error, reward instance does not exist, code id:{0}", codeId);
                return;
            }

            // Whichever of this method and OnRewardVideoAdLoad runs last decides the state that
            // IsRewardAdCached reads.
            rewardAdsInstance.AdsState = AdsState.Cached;
            // Writing the entry back stores the changed copy if the entry type is a struct. For a
            // class, it re-stores the same object.
            rewardAdDict[codeId] = rewardAdsInstance;
        }

        /// <summary>
        /// An ad for an id that was disposed, loaded again or never requested is disposed at once
        /// instead of being stored.
        /// </summary>
        public void OnRewardVideoAdLoad(string codeId, RewardVideoAd ad, RewardVideoAdListener listener) {
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance) || rewardAdsInstance.Listener != listener) {
                _l.e("【OnRewardVideoAdLoad】fatal error, reward instance does not exist, code id:{0}", codeId);
                ad.Dispose();
                return;
            }

            // A second ad delivered to the same load replaces the first, which is disposed so that
            // each id keeps only one ad.
            if (rewardAdsInstance.Ads != null) {
                _l.e("OnRewardVideoAdLoad ad is not null, codeId:{0}", codeId);
                rewardAdsInstance.Ads.Dispose();
            } else {
                _l.l("OnRewardVideoAdLoad ad is null, codeId:{0}", codeId);
            }
            
            rewardAdsInstance.Ads = ad;
            rewardAdsInstance.AdsState = AdsState.Loaded;
            rewardAdDict[codeId] = rewardAdsInstance;
        }

        /// <summary>
        /// This returns without logging, because OnRewardVedioCompleted may already have removed
        /// the entry. This method and the next leave an entry that holds another ad (the id was
        /// loaded again while this one played).
        /// </summary>
        public void OnRewardVedioClosed(string codeId, RewardVideoAd ad) {
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance) || rewardAdsInstance.Ads != ad) {
                return;
            }

            rewardAdsInstance.Ads.Dispose();
            rewardAdDict.Remove(codeId);
        }

        public void OnRewardVedioCompleted(string codeId, RewardVideoAd ad) {
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance) || rewardAdsInstance.Ads != ad) {
                _l.e("【OnRewardVedioCompleted】fatal error, reward instance does not exist, code id:{0}", codeId);
                return;
            }

            rewardAdsInstance.Ads.Dispose();
            rewardAdDict.Remove(codeId);
        }

        /// <summary>
        /// An unknown id, or one whose ad has not arrived yet (OnRewardVideoAdLoad sets it), is not
        /// shown. For it the game interaction listener must be set, since OnVideoError is called on
        /// it before false is returned.
        /// </summary>
        public bool ShowRewardAd(string codeId) {
            if (!rewardAdDict.TryGetValue(codeId, out ByteDanceRewardAdsInstance rewardAdsInstance) || rewardAdsInstance.Ads == null) {
                _l.e("【ShowRewardAd】fatal error, reward instance does not exist, code id:{0}", codeId);
                customRewardAdInteractionListener.OnVideoError(codeId);
                return false;
            }
            
            _l.l("start show reward ad:{0}", codeId);
            // The entry stays until close or completion removes it, so showing again before then
            // reuses the same ad.
            rewardAdsInstance.Ads.ShowRewardVideoAd();
            return true;
        }
    }
}
