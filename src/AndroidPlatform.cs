/// <summary>
/// Forwards each call to the static Java method of the same name on com.telroro.base.PlatformUtil.
/// It works only on an Android runtime.
/// </summary>
public class AndroidPlatform : IPlatform
{
    /// <summary>
    /// Java class handle created once per instance. Every method below calls a static Java method
    /// on it by name, so the Java side must define a matching name and argument list.
    /// </summary>
    UnityEngine.AndroidJavaClass jc;
    public AndroidPlatform()
    {
        jc = new UnityEngine.AndroidJavaClass("com.telroro.base.PlatformUtil");
    }

    /// <summary>
    /// This is a generic escape hatch: it calls any static Java method that takes one string and
    /// returns a string. For example, callFun("foo", "{}") runs foo("{}") on the Java class.
    /// </summary>
    public string callFun(string funName, string args)
    {
        return jc.CallStatic<string>(funName, args);
    }

    public void cancelVibrate()
    {
        jc.CallStatic("cancelVibrate");
    }

    public void copy2Clipboard(string value)
    {
        jc.CallStatic("copy2Clipboard", value);
    }

    public string getDeviceId()
    {
        return jc.CallStatic<string>("getDeviceId");
    }

    public string pasteByClipboard()
    {
        return jc.CallStatic<string>("pasteByClipboard");
    }

    public void vibrate(int time)
    {
        jc.CallStatic("vibrate", time);
    }

    public string getChannel()
    {
        return jc.CallStatic<string>("getChannel");
    }

    public bool isAvilible(string packageName)
    {
        return jc.CallStatic<bool>("isAvilible", packageName);
    }

    public void jumpApp(string uri)
    {
        jc.CallStatic("jumpApp", uri);
    }

    public int getVersionCode()
    {
        return jc.CallStatic<int>("getVersionCode");
    }

    public void wechatPay(string code, string payMoney)
    {
        jc.CallStatic("wechatPay", code, payMoney);
    }

    public void wechatShare(string picturePath, int shareType)
    {
        jc.CallStatic("wechatShare", picturePath, shareType);
    }

    /// <summary>
    /// The Java side needs a real java String[], which javaArrayFromCS builds from the C# array.
    /// </summary>
    public bool hasPermissions(params string[] perms)
    {
        return jc.CallStatic<bool>("hasPermissions", javaArrayFromCS(perms));
    }

    /// <summary>
    /// Unlike hasPermissions, this sends the permissions as one JSON array string, e.g. { "a", "b"
    /// } becomes ["a","b"]. It passes rationale before requestCode, the reverse of this method's
    /// parameter order.
    /// </summary>
    public void requestPermissions(int requestCode, string rationale, params string[] perms)
    {
        LitJson.JsonData arr = new LitJson.JsonData();
        for (int i = 0; i < perms.Length; i++)
        {
            arr.Add(perms[i]);
        }
        jc.CallStatic("requestPermissions", rationale, requestCode, arr.ToJson());
    }

    public void goPhoneSetting(string title, string rationale)
    {
        jc.CallStatic("goPhoneSetting", title, rationale);
    }

    /// <summary>
    /// Builds a java String[] of the same length through java.lang.reflect.Array. It calls
    /// newInstance with the String class and the element count, then calls set for each index with
    /// a new java String wrapping values[i].
    /// </summary>
    UnityEngine.AndroidJavaObject javaArrayFromCS(string[] values)
    {
        UnityEngine.AndroidJavaClass arrayClass = new UnityEngine.AndroidJavaClass("java.lang.reflect.Array");
        UnityEngine.AndroidJavaObject arrayObject = arrayClass.CallStatic<UnityEngine.AndroidJavaObject>("newInstance", new UnityEngine.AndroidJavaClass("java.lang.String"), System.Linq.Enumerable.Count(values));
        for (int i = 0; i < System.Linq.Enumerable.Count(values); i++)
        {
            arrayClass.CallStatic("set", arrayObject, i, new UnityEngine.AndroidJavaObject("java.lang.String", values[i]));
        }
        return arrayObject;
    }

    /// <summary>
    /// Returns the Java result as an int without change; what the number means is decided by the
    /// Java method.
    /// </summary>
    public int getNotchInfo()
    {
        return jc.CallStatic<int>("getNotchInfo");
    }
}
