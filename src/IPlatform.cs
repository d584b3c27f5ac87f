/*
 * Native platform bridge for clipboard, vibration, device id, channel and version, app checks and
 * jumps, payment, sharing, permissions and notch info; callFun forwards any function name with a
 * string of arguments and returns a string result.
 */
using UnityEngine;

public interface IPlatform
{
    string callFun(string funName, string args);

    void copy2Clipboard(string value);

    string pasteByClipboard();

    void vibrate(int time);

    void cancelVibrate();

    string getDeviceId();
    
    string getChannel();

    bool isAvilible(string packageName);

    void jumpApp(string uri);

    int getVersionCode();

    void wechatPay(string code, string payMoney);

    void wechatShare(string picturePath, int shareType);

    bool hasPermissions(params string[] perms);

    void requestPermissions(int requestCode, string rationale, params string[] perms);

    void goPhoneSetting(string title, string rationale);

    int getNotchInfo();
}
