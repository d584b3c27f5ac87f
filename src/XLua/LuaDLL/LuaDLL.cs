/*
 * Signature of a C# function callable from Lua: it takes the state pointer and returns the count
 * of pushed results.
 */
using System;
using UnityEngine;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);
}
