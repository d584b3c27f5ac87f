// Stand-in for the maker's in-house LibCore library (API, CEnc). CEnc hid the game's files from a
// reader with the maker's secret key: this stand-in holds no key and writes no cipher, so it refuses.
using System;
using UnityEngine;

// The files call API and CEnc without a namespace and import LibCore as well.
namespace LibCore
{
}

public static class API
{
    /// <summary>The maker's key is not part of this project: an empty key.</summary>
    public static string GetKey() { return ""; }

    public static T AddOrGetComponent<T>(GameObject obj) where T : Component
    {
        var c = obj.GetComponent<T>();
        return c != null ? c : obj.AddComponent<T>();
    }
}

public static class CEnc
{
    public static void SetKey(string key) { }
    public static void Enc(ref byte[] data) { throw new NotSupportedException("CEnc: the maker's cipher is not available"); }
    public static void Dec(ref byte[] data) { throw new NotSupportedException("CEnc: the maker's cipher is not available"); }
}
