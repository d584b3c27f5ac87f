/*
 * Lua-visible entry point for platform services. xLua's LuaCallCSharp exposes it to Lua scripts,
 * and every IPlatform method forwards unchanged to one backend chosen when the singleton is first
 * built. Callers go through Instance because the constructor is private.
 */
using UnityEngine;
using XLua;


[LuaCallCSharp]
public class PlatformUtil : IPlatform
{

    /// <summary>
    /// Set only in the constructor. Its last assignment leaves AndroidPlatform as the backend, so
    /// every call below goes to the Java class.
    /// </summary>
    private IPlatform platform;

    private static PlatformUtil s_instance;

    private PlatformUtil()
    {
        platform = new WinPlatform();
        _l.l("Platform:Android");
        platform = new AndroidPlatform();
    }

    public static PlatformUtil Instance
    {
        get
        {
            // Built on first access and then reused for every later call.
            if (s_instance == null)
            {
                s_instance = new PlatformUtil();
            }
            return s_instance;
        }
    }

    public string callFun(string funName, string args)
    {
        return platform.callFun(funName, args);
    }

    public void cancelVibrate()
    {
        platform.cancelVibrate();
    }

    public void copy2Clipboard(string value)
    {
        platform.copy2Clipboard(value);
    }

    public string pasteByClipboard()
    {
        return platform.pasteByClipboard();
    }

    public void vibrate(int time)
    {
        platform.vibrate(time);
    }

    public string getDeviceId()
    {
        return platform.getDeviceId();
    }

    public string getChannel()
    {
        return platform.getChannel();
    }

    public bool isAvilible(string packageName)
    {
        return platform.isAvilible(packageName);
    }

    public void jumpApp(string uri)
    {
        platform.jumpApp(uri);
    }

    public int getVersionCode()
    {
        return platform.getVersionCode();
    }

    public void wechatPay(string code, string payMoney)
    {
        platform.wechatPay(code, payMoney);
    }

    public void wechatShare(string picturePath, int shareType)
    {
        platform.wechatShare(picturePath, shareType);
    }

	/// <summary>
	/// The params array is passed on as one array, so the backend receives the same elements in the
	/// same order.
	/// </summary>
	public bool hasPermissions(params string[] perms)
	{
		return platform.hasPermissions(perms);
	}
	
	public void requestPermissions(int requestCode, string rationale, params string[] perms)
	{
		platform.requestPermissions(requestCode, rationale, perms);
	}

    public void goPhoneSetting(string title, string rationale)
    {
        platform.goPhoneSetting(title, rationale);
    }

    public int getNotchInfo()
    {
        return platform.getNotchInfo();
    }
}
