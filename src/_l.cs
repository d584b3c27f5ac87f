/*
 * Logging and timing helpers that Lua can call. Each log method does nothing unless isPrint is
 * true. It formats with string.Format only when arguments are given, then offers the text to
 * LogSender.Instance.Msg with a level and a tag. Only when Msg returns false is the text written
 * to the Unity console. The timing helpers keep per-key millisecond stamps in two static
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class _l
{
    /// <summary>
    /// Off by default, so all logging, including printBytes and the output of time, stays silent
    /// until this is set to true.
    /// </summary>
    public static bool isPrint = false;
    static Dictionary<string, long> currentTime = new Dictionary<string, long>();
    static Dictionary<string, long> currentActionTime = new Dictionary<string, long>();

    public static void l(string content, params object[] args)
    {
        if (!isPrint)
        {
            return;
        }
        string rt = content;
        // With no arguments the content is used as it is, so braces in a plain message need no
        // escaping.
        if (args.Length > 0)
        {
            rt = string.Format(content, args);
        }
        if (!LogSender.Instance.Msg("Info", "system", rt))
        {
            Debug.Log(rt);
        }
    }

    public static void ltag(string tag, string content, params object[] args)
    {
        if (!isPrint)
        {
            return;
        }
        string rt = content;
        if (args.Length > 0)
        {
            rt = string.Format(content, args);
        }
        if (!LogSender.Instance.Msg("Info", tag, rt))
        {
            Debug.Log(rt);
        }
    }

    public static void w(string content, params object[] args)
    {
        if (!isPrint)
        {
            return;
        }
        string rt = content;
        if (args.Length > 0)
        {
            rt = string.Format(content, args);
        }

        if (!LogSender.Instance.Msg("Warning", "system", rt))
        {
            Debug.LogWarning(rt);
        }
    }

    public static void e(string content, params object[] args)
    {
        if (!isPrint)
        {
            return;
        }
        string rt = content;
        if (args.Length > 0)
        {
            rt = string.Format(content, args);
        }
        if (!LogSender.Instance.Msg("Error", "system", rt))
        {
            Debug.LogError(rt);
        }
    }

    public static void e(Exception e)
    {
        if (!isPrint)
        {
            return;
        }
        // Message and stack trace are joined with CRLF.
        string rt = $"{e.Message}\r\n{e.StackTrace}";

        if (!LogSender.Instance.Msg("Error", "system", rt))
        {
            Debug.LogError(rt);
        }
    }

    public static void printBytes(byte[] data, int len)
    {
        var sb = new StringBuilder(20);
        sb.Append("len:").Append(len);
        sb.Append(",[");
        // Prints the first len bytes, so len must not exceed data.Length.
        for (int i = 0; i < len; i++)
        {
            sb.Append(data[i]).Append(",");
        }
        sb.Append("]");
        l(sb.ToString());
    }

    //计时
    public static long time() { return time("sys"); }
    public static long time(string msg) { return time(msg, ""); }
    /// <summary>
    /// Returns the milliseconds since the previous call with the same key, then stores the current
    /// stamp. An empty key maps to "sys". Stamps are milliseconds since midnight, so the first call
    /// for a key returns that number, e.g. 3600000 at 01:00.
    /// </summary>
    public static long time(string key, string msg)
    {
        if (key.Equals("")) key = "sys";
        long lastTime = 0;
        if (!currentTime.ContainsKey(key)) { currentTime.Add(key, 0); }
        lastTime = currentTime[key];
        //
        long curTime = ((DateTime.Now.TimeOfDay.Ticks / TimeSpan.TicksPerMillisecond));
        long useTime = curTime - lastTime;
        //
        currentTime[key] = curTime;
        // Placeholders: {3} is the key, {0} the clock time, {1} the elapsed seconds with three
        // decimals, {2} msg. Shown only when isPrint is true.
        l("[{3}] current time {0},use:{1}--[{2}]", DateTime.Now.ToString("HH:mm:ss.fff"), (useTime * 0.001).ToString("0.000"), msg, key);

        return useTime;
    }

    //指定操作计时
    public static void putAction(string actionName) { currentActionTime[actionName] = (DateTime.Now.TimeOfDay.Ticks / TimeSpan.TicksPerMillisecond); }
    /// <summary>
    /// Milliseconds since putAction was last called with this name, or 0 if it never was. The stamp
    /// is kept, so repeated calls keep measuring from the same start.
    /// </summary>
    public static long getAction(string actionName)
    {
        if (currentActionTime.ContainsKey(actionName))
        {
            return ((DateTime.Now.TimeOfDay.Ticks / TimeSpan.TicksPerMillisecond) - currentActionTime[actionName]);
        }
        return 0;
    }
}
