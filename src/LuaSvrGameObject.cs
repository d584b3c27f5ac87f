/*
 * Provides a MonoBehaviour whose Update and OnDestroy calls forward to delegates that can be
 * assigned from outside, an IsNull extension that Lua can call, and two plain data holders
 * describing Lua values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using LibCore;
using ICSharpCode.SharpZipLib.Core;
using UnityEngine;
using UnityEngine.Profiling;
using XLua;
using UnityEngine.UI;
using UnityEngine.Networking;

public class LuaSvrGameObject : MonoBehaviour
{
    public Action onUpdate ;
    public Action onDestroy ;

    void Start()
	{
	}

	void Update()
	{
        if(onUpdate != null)
        {
            onUpdate();
        }
    }

    void OnDestroy()
    {
        // Coroutines are stopped only when onDestroy is set, and just before it runs.
        if(onDestroy != null)
        {
            StopAllCoroutines();
            onDestroy();
        }
    }

    void OnApplicationQuit()
    {
        _l.l("OnApplicationQuit");
    }
}

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
[XLua.ReflectionUse]
public static class UnityEngineObjectExtension
{
	/// <summary>
	/// Uses Unity's overloaded equality, so a destroyed object also counts as null.
	/// </summary>
	public static bool IsNull(this UnityEngine.Object target)
	{
		return target == null;
	}
}


public class LuaValueInfo
{
    public string name;
    public string valueType;
    public string valueStr;
    public bool isValue;
}

public class SearchValueInfo
{
    public object value;
    public string key;
    public LuaValueInfo luaValueInfo;
}
