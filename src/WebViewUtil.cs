/*
 * Static wrapper around ULiteWebView.Instance for showing and loading the view, adding headers,
 * closing it, and registering JavaScript callbacks.
 */
using System;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class WebViewUtil
{
    private static string Referer = "Referer";
    /// <summary>
    /// Shows the view with margins from margin's x, y, z and w, each truncated to int. Sets Referer
    /// to the url's scheme and host before loading, and registers the callback under "callbackapp"
    /// only when one is given.
    /// </summary>
    public static void Open(string uri, Vector4 margin, Action<string> closeAppCallBack = null)
    {
        ULiteWebView.Instance.Show((int)margin.x, (int)margin.y, (int)margin.z, (int)margin.w);
        string domain = getUriDomain(uri);
        ULiteWebView.Instance.AddHeader(Referer, domain);
        if (null != closeAppCallBack)
        {
            ULiteWebView.Instance.RegistJsInterfaceAction("callbackapp", closeAppCallBack);
        }
        ULiteWebView.Instance.LoadUrl(uri);
    }

    private static string getUriDomain(string uri)
    {
        Uri uriTmp = new Uri(uri);
        return uriTmp.Scheme + "://" + uriTmp.Host;
    }

    public static void Close()
    {
        ULiteWebView.Instance.Close();
    }

    public static void AddHeader(string key, string val)
    {
        ULiteWebView.Instance.AddHeader(key, val);
    }

    //注册回调
    public static void RegJsCallback(string functionName, Action<string> action)
    {
        ULiteWebView.Instance.RegistJsInterfaceAction(functionName, action);
    }

    //注销回调
    public static void UnregJsCallback(string funName)
    {
        ULiteWebView.Instance.UnregistJsInterfaceAction(funName);
    }
}
