/*
 * Handles the app-download status callbacks that the ByteDance Union SDK sends for a loaded reward
 * ad. RewardVideoAdListener attaches one of these when the ad arrives. Each status only writes a
 * log line: an error for a failure, and plain messages for active, paused, finished and installed.
 * Idle writes nothing.
 */
using ByteDance.Union;
using UnityEngine;

namespace ZalriRia {
    public class AppDownloadListener : IAppDownloadListener {
        private ByteDanceUnionAdsProvider adsProvider;
        
        public AppDownloadListener(ByteDanceUnionAdsProvider adsProvider) {
            this.adsProvider = adsProvider;
        }
        
        public void OnIdle() {
        }

        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName) {
            Debug.Log("下载中，点击下载区域暂停");
        }

        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName) {
            Debug.Log("下载暂停，点击下载区域继续");
        }

        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName) {
            Debug.LogError("下载失败，点击下载区域重新下载");
        }

        public void OnDownloadFinished(long totalBytes, string fileName, string appName) {
            Debug.Log("下载完成，点击下载区域重新下载");
        }

        public void OnInstalled(string fileName, string appName) {
            Debug.Log("安装完成，点击下载区域打开");
        }
    }
}
