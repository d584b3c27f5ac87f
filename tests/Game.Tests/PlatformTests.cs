/*
 * Boots the game and drives three platform singletons from Lua. A platform utility answers the
 * clipboard, pay, device, channel and version calls with fixed or engine values. An ad utility's
 * reward-video callbacks are recorded by the shared Listeners script. A channel utility returns
 * install info through a callback. Ad and channel results arrive over frames, so the tests step
 * with RunUntil before reading the globals the callbacks set.
 */
using ZalriRia;
using Xunit;

namespace Game.Tests
{
    public class PlatformTests
    {
        [Fact]
        public void PlatformUtilThroughThePlugin()
        {
            TestGame.Boot();
            object[] r = TestGame.Lua(@"local P = CS.PlatformUtil.Instance
                P:copy2Clipboard('invite 42')
                P:wechatPay('order-1', '6.00')
                return P:pasteByClipboard(), P:getDeviceId(), P:getChannel(), P:getVersionCode()");
            // The copied text comes back from the clipboard, and the device id must match Unity's
            // SystemInfo value.
            Assert.Equal(new object[] { "invite 42", UnityEngine.SystemInfo.deviceUniqueIdentifier, "official", 100 }, r);
        }

        /// <summary>
        /// Each callback appends its words, joined by spaces, to heard, and Heard joins the entries
        /// with commas. The cached callback also records whether IsRewardAdCached is true at that
        /// moment.
        /// </summary>
        const string Listeners = @"heard = {}
            local function rec(...) heard[#heard + 1] = table.concat({...}, ' ') end
            local video = { OnRewardVideoLoadError = function(self, id, code, msg) rec('loaderror', id, code) end,
                OnRewardVideoAdLoad = function(self, id) rec('load', id) end,
                OnExpressRewardVideoAdLoad = function(self, id) rec('express', id) end,
                OnRewardVideoCached = function(self, id) rec('cached', id, tostring(Ads:IsRewardAdCached(id))) end }
            local inter = { OnAdShow = function(self, id) rec('show', id) end,
                OnAdVideoBarClick = function(self, id) rec('click', id) end,
                OnAdClose = function(self, id) rec('close', id) end,
                OnVideoComplete = function(self, id) rec('complete', id) end,
                OnVideoError = function(self, id) rec('error', id) end,
                OnRewardVerify = function(self, id, ok, amount, name) rec('verify', id, tostring(ok), amount, name) end }
            Ads = CS.ZalriRia.AdvertisementUtil.Instance
            Ads:LoadAdsProvider(1)
            Ads:Init(true, CS.UnityEngine.Vector2(1080, 1920), 0)
            Ads:SetRewardVideoAdListener(video, inter)
            function Heard() return table.concat(heard, ',') end";

        [Fact]
        public void RewardVideoThroughTheProviderToLuaListeners()
        {
            TestGame.Boot();
            const string load = "Ads:LoadRewardAd('945', 'user-1', 'gold', 50, '')";
            // Shown before its ad is in: refused. Loaded again before the first load is done, and
            // again while the ad plays: only the latest load's entry counts.
            TestGame.Lua(Listeners + "\n" + load);
            // The show attempted before any load finishes returns false and, per the expected
            // record, fires only error 945.
            Assert.Equal(false, TestGame.Lua("return Ads:ShowRewardAd('945')")[0]);
            TestGame.Frames(1);
            TestGame.Lua(load);
            Assert.True(TestGame.RunUntil(() => AdvertisementUtil.Instance.IsRewardAdCached("945")));
            Assert.Equal(true, TestGame.Lua("return Ads:ShowRewardAd('945')")[0]);
            TestGame.Frames(1);
            TestGame.Lua(load);
            Assert.True(TestGame.RunUntil(() => ((string)TestGame.Lua("return Heard()")[0]).Contains("close")));
            // Traced: the refused show gives error. The first load ends with cached false and the
            // second with cached true. The third load, made during playback, adds load and a later
            // cached true around verify, which carries true, 50 and gold before close.
            Assert.Equal("error 945,load 945,cached 945 false,load 945,cached 945 true,show 945,complete 945,load 945,"
                + "verify 945 true 50 gold,cached 945 true,close 945", TestGame.Lua("return Heard()")[0]);
            Assert.Equal(true, TestGame.Lua("heard = {} return Ads:ShowRewardAd('945')")[0]);
            Assert.True(TestGame.RunUntil(() => ((string)TestGame.Lua("return Heard()")[0]).Contains("close")));
            Assert.Equal("show 945,complete 945,verify 945 true 50 gold,close 945", TestGame.Lua("return Heard()")[0]);
            // The second show plays the ad from the third load, after which nothing for 945 is
            // still loaded.
            Assert.False(AdvertisementUtil.Instance.IsRewardAdLoaded("945"));
        }

        [Fact]
        public void ShowingAnUnknownCodeIdReportsVideoError()
        {
            TestGame.Boot();
            object[] r = TestGame.Lua(Listeners + "\nreturn Ads:ShowRewardAd('no-such-id'), Heard()");
            // An unknown code id returns false and reports only OnVideoError with that id.
            Assert.Equal(new object[] { false, "error no-such-id" }, r);
        }

        [Fact]
        public void ChannelInstallInfoReachesTheLuaCallback()
        {
            TestGame.Boot();
            TestGame.Lua(@"local C = CS.ZalriRia.ChannelUtil.Instance
                C:Initialize()
                C:GetChannelInstallInfo(10, function(channel, bind) installInfo = channel .. ' ' .. bind end)");
            // The install info arrives over frames, so the test waits for the global that the
            // callback sets.
            Assert.True(TestGame.RunUntil(() => TestGame.Lua("return installInfo")[0] != null));
            Assert.Equal("openinstall {\"inviter\":\"10001\"}", TestGame.Lua("return installInfo")[0]);
        }
    }
}
