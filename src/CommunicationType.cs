/*
 * Lists the transports a connection can use: HTTP is 0, HTTPS 1 and SOCKET 2. The enum is marked
 * for Lua access through xLua.
 */
using XLua;

[LuaCallCSharp(GenFlag.No)]
public enum CommunicationType
{
    HTTP = 0,
    HTTPS,
    SOCKET,
}
