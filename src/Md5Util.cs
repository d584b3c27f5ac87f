/*
 * Every overload ends in the three-argument GetFromBytes, which hashes length bytes from startPos
 * with a fresh MD5 instance that is disposed on return. Strings and files are first turned into
 * whole byte arrays.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 digests as lower-case hex strings; strings are hashed as UTF-8.
/// </summary>
public class Md5Util
{
    public static string GetFromString(string str)
    {
        return GetFromBytes(Encoding.UTF8.GetBytes(str));
    }

    public static string GetFromBytes(byte[] bytes)
    {
        return GetFromBytes(bytes, 0, bytes.Length);
    }

    public static string GetFromBytes(byte[] bytes, int length)
    {
        return GetFromBytes(bytes, 0, length);
    }

    public static string GetFromBytes(byte[] bytes, int startPos, int length)
    {
        using (MD5 md5 = MD5.Create())
        {
            // BitConverter gives dash-joined upper-case pairs, e.g. "0A-FF", reduced here to
            // "0aff"; a digest is 32 characters.
            return BitConverter.ToString(md5.ComputeHash(bytes, startPos, length)).Replace("-", "").ToLower();
        }
    }

    public static string GetMD5HashFromFile(string path)
    {
        return GetFromBytes(File.ReadAllBytes(path));
    }
}
