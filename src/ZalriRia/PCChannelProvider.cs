/*
 * Channel provider with no SDK behind it. Install info reports channel "PC" with empty bind data
 * at once, the wakeup values are always empty, and the remaining calls do nothing.
 */
using ZalriRia;

namespace ZalriRia {
    public class PCChannelProvider : IChannelProvider {
        public void GetChannelInstallInfo(int timeoutSeconds, OnChannelInfoReterive onChannelInfoReterive) {
            onChannelInfoReterive("PC", "");
        }

        public string GetWakeupBindData() {
            return "";
        }

        public string GetWakeupChannelId() {
            return "";
        }

        public void Initialize() {
        }

        public void ReportEffectPoint(string effectPoint, int data) {
        }

        public void ReportRegister() {
        }

        public void SetWakeupInfo(string channelId, string bindData) {
        }
    }
}
