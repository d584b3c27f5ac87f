/*
 * Ad orientation with fixed values 0 and 1, and ad slot kinds numbered implicitly from 0.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public enum AdOrientation
    {
        Vertical = 0,
        Horizontal = 1
    }

    public enum AdSlotType
    {
        Banner,
        InteractionAd,
        Splash,
        CachedSplash,
        Feed,
        RewardVideo,
        FullScreenVideo,
        DrawFeed,
    }
}
