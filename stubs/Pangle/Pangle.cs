// Stand-in for the Pangle ad SDK (ByteDance.Union): reward videos. A load answers OnRewardVideoAdLoad on
// the next frame and OnRewardVideoCached on the one after; a show plays over the following frames:
// OnAdShow, OnVideoComplete, OnRewardVerify (the slot's reward name and amount), OnAdClose.
using System;
using UnityEngine;

namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative() { return new AdNative(); }

        /// <summary>Runs the steps one per frame, from the next frame on.</summary>
        internal static void OverFrames(params Action[] steps)
        {
            int i = 0;
            Engine.AddTicker(() => { steps[i++](); return i == steps.Length; });
        }
    }

    public sealed class AdNative
    {
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            var ad = new RewardVideoAd(adSlot);
            SDK.OverFrames(() => listener.OnRewardVideoAdLoad(ad), listener.OnRewardVideoCached);
        }
    }

    public sealed class AdSlot
    {
        internal string codeId, rewardName, userId, mediaExtra;
        internal bool supportDeepLink;
        internal int imageWidth, imageHeight, expressWidth, expressHeight, rewardAmount;
        internal AdOrientation orientation;

        public sealed class Builder
        {
            readonly AdSlot slot = new AdSlot();
            public Builder SetCodeId(string codeId) { slot.codeId = codeId; return this; }
            public Builder SetSupportDeepLink(bool support) { slot.supportDeepLink = support; return this; }
            public Builder SetImageAcceptedSize(int width, int height) { slot.imageWidth = width; slot.imageHeight = height; return this; }
            public Builder SetExpressViewAcceptedSize(int width, int height) { slot.expressWidth = width; slot.expressHeight = height; return this; }
            public Builder SetRewardName(string name) { slot.rewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { slot.rewardAmount = amount; return this; }
            public Builder SetUserID(string id) { slot.userId = id; return this; }
            public Builder SetMediaExtra(string extra) { slot.mediaExtra = extra; return this; }
            public Builder SetOrientation(AdOrientation orientation) { slot.orientation = orientation; return this; }
            public AdSlot Build() { return slot; }
        }
    }

    public sealed class RewardVideoAd : IDisposable
    {
        readonly AdSlot slot;
        IRewardAdInteractionListener interaction;
        IAppDownloadListener download;

        internal RewardVideoAd(AdSlot slot) { this.slot = slot; }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) { interaction = listener; }
        /// <summary>Heard only by app-download ads; these reward videos download nothing.</summary>
        public void SetDownloadListener(IAppDownloadListener listener) { download = listener; }

        /// <summary>The video plays to its end: the user watches it and closes it.</summary>
        public void ShowRewardVideoAd()
        {
            var l = interaction;
            SDK.OverFrames(() => l?.OnAdShow(), () => l?.OnVideoComplete(),
                () => l?.OnRewardVerify(true, slot.rewardAmount, slot.rewardName), () => l?.OnAdClose());
        }

        /// <summary>Releases the game's handle; a video on screen plays on.</summary>
        public void Dispose() { }
    }

    public sealed class ExpressRewardVideoAd { }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }

    // Ad types that src/ByteDance's listeners name and nothing loads here.
    public sealed class BannerAd { }
    public sealed class DrawFeedAd { }
    public sealed class ExpressAd { }
    public sealed class FeedAd { }
    public sealed class InteractionAd { }
    public sealed class NativeAd { }
    public sealed class SplashAd { }
}
