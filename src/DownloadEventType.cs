/*
 * Defines the stages a download reports and the delegate that carries them, with an item index and
 * a progress value. The delegate is marked so that C# can call Lua functions through it.
 */
using UnityEngine;
using XLua;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using UnityEngine.Networking;
using ICSharpCode.SharpZipLib.Zip;

[LuaCallCSharp(GenFlag.No)]
public enum DownloadEventType
{
    DOWNLOAD ,
    DOWNLOAD_FINISHED ,
    DOWNLOAD_ERROR ,
    VERIFY_CRC ,
    CRC_ERROR ,
    UNZIP ,
    UNZIP_ERROR ,
    SINGLE_HANDLED ,
    FINISHED ,
}

[CSharpCallLua]
public delegate void DelegateDownload( int index,DownloadEventType type,float progress);
