/*
 * Lifecycle calls a Lua script implements, bound through CSharpCallLua: start, restart, updates,
 * destroy and animation events.
 */
using System;
using UnityEngine;
using XLua;

[CSharpCallLua]
public interface LuaScriptItf
{
    void start(LuaTable initParam);

    void restart(LuaTable initParam);

    void update();

    void lateUpdate();

    void ondestroy();

    void onAnimEvent(String param);
}
