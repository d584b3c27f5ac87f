/*
 * Placeholder IPlatform for iOS. Every action is a no-op, string queries return "", isAvilible
 * returns false, getVersionCode returns 0 and hasPermissions reports true. Only getNotchInfo
 * returns real screen data.
 */
using UnityEngine;

public class IosPlatform : IPlatform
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

    }

    public string pasteByClipboard()
    {
        return "";
    }

    public void vibrate(int time)
    {

    }

    public string getDeviceId()
    {
        return "";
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
        return 0;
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

    /// <summary>
    /// Uses the left edge of Screen.safeArea truncated to int; for example, a safe area starting at
    /// x = 44.5 gives 44. It is 0 when nothing is inset on the left.
    /// </summary>
    public int getNotchInfo()
    {
        return (int)Screen.safeArea.x;
    }
}
