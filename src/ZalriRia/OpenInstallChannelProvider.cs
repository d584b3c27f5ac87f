/*
 * Wraps the OpenInstall Unity SDK to read install attribution and to keep the most recent wakeup
 * channel id and bind data. Initialize creates a GameObject that carries the OpenInstall component
 * and a DontDestroy component. It also registers getWakeupFinish, which stores what the SDK
 * reports through SetWakeupInfo. The getters return whatever was last set, which is null before
 * any wakeup or SetWakeupInfo call.
 */
using System;
using ZalriRia;
using UnityEngine;

namespace ZalriRia {
    public class OpenInstallChannelProvider : IChannelProvider {
        public io.openinstall.unity.OpenInstall openInstall;
        private String wakeupBindData;
        private String wakeupChannelId;

        public void GetChannelInstallInfo(int timeoutSeconds,
            OnChannelInfoReterive onChannelInfoReterive) {
            // Needs Initialize to have run first, because openInstall is null until then. The
            // callback passes the channel code and bind data to the game unchanged.
            openInstall.GetInstall(
                timeoutSeconds,
                openInstallData => {
                    Debug.Log($"install info from open install, channel id:{openInstallData.channelCode}, bind data:{openInstallData.bindData}");
                    onChannelInfoReterive(openInstallData.channelCode, openInstallData.bindData);
                });
        }

        public String GetWakeupBindData() {
            return wakeupBindData;
        }

        public String GetWakeupChannelId() {
            return wakeupChannelId;
        }

        public void Initialize() {
            GameObject gameObject = new GameObject("OpenInstall");
            openInstall = gameObject.AddComponent<io.openinstall.unity.OpenInstall>();
            gameObject.AddComponent<DontDestroy>();
            openInstall.RegisterWakeupHandler(new io.openinstall.unity.OpenInstall.OpenInstallDelegate(getWakeupFinish));
        }

        public void ReportEffectPoint(string effectPoint, int data) {
            openInstall.ReportEffectPoint(effectPoint, data);
        }

        public void ReportRegister() {
            openInstall.ReportRegister();
        }

        public void SetWakeupInfo(String channelId, String bindData) {
            wakeupChannelId = channelId;
            wakeupBindData = bindData;
        }

        /// <summary>
        /// Called when the wakeup handler registered in Initialize fires. It overwrites any values
        /// set earlier.
        /// </summary>
        public void getWakeupFinish(io.openinstall.unity.OpenInstallData wakeupData) {
            Debug.Log("OpenInstallUnity getWakeupFinish : 渠道编号=" + wakeupData.channelCode + "， 自定义数据=" + wakeupData.bindData);

            SetWakeupInfo(wakeupData.channelCode, wakeupData.bindData);
        }
    }
}
