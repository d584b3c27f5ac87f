// Stand-in for the game's Android Java plug-in com.telroro.base.PlatformUtil (static methods that
// AndroidPlatform calls through AndroidJavaClass). Channel, version code, installed apps, granted
// permissions and notch height come from Assets/AndroidPlugin.json; what the device is asked to do
// is recorded in Calls. There is no WeChat here: a payment is recorded in Calls and stays unpaid.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace com.telroro.@base
{
    public static class PlatformUtil
    {
        /// <summary>Vibrations, app jumps, shares, payment and permission requests, settings pages, in order.</summary>
        public static readonly List<string> Calls = new List<string>();

        static JsonElement s_setting;
        static JsonElement Setting(string name)
        {
            if (s_setting.ValueKind == JsonValueKind.Undefined)
                s_setting = JsonDocument.Parse(File.ReadAllText(Application.dataPath + "/AndroidPlugin.json")).RootElement;
            return s_setting.GetProperty(name);
        }
        static bool Listed(string list, string value) { return Setting(list).EnumerateArray().Any(e => e.GetString() == value); }
        static void Record(params object[] call) { Calls.Add(string.Join(" ", call)); }

        public static void copy2Clipboard(string value) { GUIUtility.systemCopyBuffer = value; }
        public static string pasteByClipboard() { return GUIUtility.systemCopyBuffer; }
        public static void vibrate(int time) { Record("vibrate", time); }
        public static void cancelVibrate() { Record("cancelVibrate"); }
        public static string getDeviceId() { return SystemInfo.deviceUniqueIdentifier; }
        public static string getChannel() { return Setting("channel").GetString(); }
        public static int getVersionCode() { return Setting("versionCode").GetInt32(); }
        public static int getNotchInfo() { return Setting("notchHeight").GetInt32(); }
        public static bool isAvilible(string packageName) { return Listed("installedApps", packageName); }
        public static void jumpApp(string uri) { Record("jumpApp", uri); }
        public static void wechatPay(string code, string payMoney) { Record("wechatPay", code, payMoney); }
        public static void wechatShare(string picturePath, int shareType) { Record("wechatShare", picturePath, shareType); }
        public static bool hasPermissions(string[] perms) { return perms.All(p => Listed("grantedPermissions", p)); }
        /// <summary>No one answers the request here: what is granted stays as it is.</summary>
        public static void requestPermissions(string rationale, int requestCode, string perms) { Record("requestPermissions", requestCode, perms, rationale); }
        public static void goPhoneSetting(string title, string rationale) { Record("goPhoneSetting", title, rationale); }
    }
}
