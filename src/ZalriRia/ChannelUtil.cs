/*
 * Singleton facade that Lua can call, forwarding channel attribution calls to an OpenInstall
 * provider created along with the singleton. Initialize must run before the install-info and
 * reporting calls, because the provider creates its OpenInstall component only there. The wakeup
 * getters and SetWakeupInfo work without it.
 */
using System;
using ZalriRia;
using UnityEngine;
using XLua;

namespace ZalriRia {
    [LuaCallCSharp(GenFlag.No)]
    public class ChannelUtil : IChannelProvider {
        private IChannelProvider channelProvider;

        private static ChannelUtil s_instance;
        private bool _isInitialized = false;

        private ChannelUtil() {
            channelProvider = new OpenInstallChannelProvider();
        }

        public static ChannelUtil Instance {
            get {
                if (s_instance == null) {
                    s_instance = new ChannelUtil();
                }

                return s_instance;
            }
        }

        public void GetChannelInstallInfo(int timeoutSeconds,
            OnChannelInfoReterive onChannelInfoReterive) {
            channelProvider.GetChannelInstallInfo(timeoutSeconds, onChannelInfoReterive);
        }

        public string GetWakeupBindData() {
            return channelProvider.GetWakeupBindData();
        }

        public string GetWakeupChannelId() {
            return channelProvider.GetWakeupChannelId();
        }

        public void SetWakeupInfo(String channelId, String bindData) {
            channelProvider.SetWakeupInfo(channelId, bindData);
        }

        public void ReportEffectPoint(string effectPoint, int data) {
            channelProvider.ReportEffectPoint(effectPoint, data);
        }

        public void ReportRegister() {
            channelProvider.ReportRegister();
        }

        public void Initialize() {
            // Repeated calls return here, so the provider creates only one OpenInstall object.
            if (_isInitialized) {
                return;
            }
            
            channelProvider.Initialize();
            _isInitialized = true;
        }
    }
}
