using UnityEngine;
using ByteDance.Union;

namespace ZalriRia
{
    /// <summary>
    /// A struct, so changing AdsState on a copy leaves the stored instance unchanged. Listener is
    /// the load the entry belongs to.
    /// </summary>
    public struct ByteDanceRewardAdsInstance
    {
        public AdsState AdsState;
        public RewardVideoAd Ads;
        public RewardVideoAdListener Listener;
    }
}
