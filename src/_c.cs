/*
 * Conversion helpers that fall back to 0, an empty array or an empty string instead of failing.
 */
using System;
using System.Text;

//Convert
public class _c
{
    public static long GetCurrentTime()
    {
        // Milliseconds of local time since DateTime.MinValue, not Unix time.
        return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
    }

    public static long ToLong(string str)
    {
        try
        {
            long ret = 0;
            // TryParse sets 0 on failure, so "abc", null and out-of-range input all return 0.
            long.TryParse(str, out ret);
            return ret;
        }
        catch (Exception e)
        {
            return 0;
        }
    }

    public static int ToInt(string str)
    {
        try
        {
            int ret = 0;
            int.TryParse(str, out ret);
            return ret;
        }
        catch (Exception e)
        {
            return 0;
        }
    }

    public static byte[] ToByte(string content)
    {
        // Null or empty input gives an empty array; ToStr likewise gives "". Both directions use
        // UTF-8.
        if (null != content && content.Length > 0)
        {
            return Encoding.UTF8.GetBytes(content);
        }

        return new byte[0];
    }

    public static string ToStr(byte[] bytes)
    {
        if (bytes != null && bytes.Length > 0)
        {
            return Encoding.UTF8.GetString(bytes);
        }
        return "";
    }
}
