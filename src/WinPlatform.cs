/*
 * Desktop IPlatform. The clipboard and device id use Unity APIs, phone-only actions are no-ops,
 * other queries return "" or false, and hasPermissions reports true.
 */
using UnityEngine;

public class WinPlatform : IPlatform
{
    public void cancelVibrate()
    {

    }

    public string callFun(string funName, string args)
    {
        return "";
    }

    public void copy2Clipboard(string value)
    {
        // Uses Unity's system copy buffer, so copy and paste round-trip through the desktop
        // clipboard.
        GUIUtility.systemCopyBuffer = value;
    }

    public string pasteByClipboard()
    {
        return GUIUtility.systemCopyBuffer;
    }

    public void vibrate(int time)
    {

    }

    public string getDeviceId()
    {
        // Returns Unity's device identifier for this machine.
        return SystemInfo.deviceUniqueIdentifier;
    }

    public string getChannel()
    {
        return "";
    }

    public bool isAvilible(string packageName)
    {
        return false;
    }

    public void jumpApp(string uri)
    {
    }

    public int getVersionCode()
    {
        // Returns the largest int, so it never compares lower than any other version code.
        return int.MaxValue;
    }

    public void wechatPay(string code, string payMoney)
    {
    }

    public void wechatShare(string picturePath, int shareType)
    {

    }

	public bool hasPermissions(params string[] perms)
	{
		return true;
	}
	
	public void requestPermissions(int requestCode, string rationale, params string[] perms)
	{
		
	}

    public void goPhoneSetting(string title, string rationale)
    {

    }

    public int getNotchInfo()
    {
        return 0;
    }
}
