/*
 * Delegate that converts the Lua value at stack index idx of state L into an object, with a target
 * object passed along.
 */
using System;
using RealStatePtr = System.IntPtr;


namespace XLua
{
    public delegate object ObjectCast(RealStatePtr L, int idx, object target);
}
