// Stand-in for the ULiteWebView plug-in (a native web view over the game): records the margins, page,
// headers and JS interface handlers; nothing is shown. A page's JS call reaches its handler through CallJs.
using System;
using System.Collections.Generic;

public class ULiteWebView
{
    static ULiteWebView s_instance;
    public static ULiteWebView Instance { get { return s_instance ?? (s_instance = new ULiteWebView()); } }

    readonly Dictionary<string, Action<string>> m_handlers = new Dictionary<string, Action<string>>();
    public readonly Dictionary<string, string> headers = new Dictionary<string, string>();
    public int[] margins { get; private set; }
    public bool isShowing { get; private set; }
    public string url { get; private set; }

    public void Show(int left, int top, int right, int bottom) { margins = new[] { left, top, right, bottom }; isShowing = true; }
    public void AddHeader(string key, string value) { headers[key] = value; }
    public void RegistJsInterfaceAction(string name, Action<string> action) { m_handlers[name] = action; }
    public void UnregistJsInterfaceAction(string name) { m_handlers.Remove(name); }
    public void LoadUrl(string url) { this.url = url; }
    public void Close() { isShowing = false; url = null; }

    /// <summary>The page calls the JS interface <paramref name="name"/>; false when no handler is registered under it.</summary>
    public bool CallJs(string name, string message)
    {
        if (!m_handlers.TryGetValue(name, out var action)) return false;
        action(message);
        return true;
    }
}
