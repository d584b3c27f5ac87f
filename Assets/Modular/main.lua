-- The game's own Lua scripts are not part of this repository. This main defines, in its plainest
-- working form, the two globals the C# side calls: appInit at start, CSCallLuaFun for C# events.

-- Handlers for C# events, by the funName that LuaMgr.Call2Lua sets.
CSHandlers = {}

function appInit(param)
    print("main.lua appInit")
end

function CSCallLuaFun(data)
    local handler = CSHandlers[data.funName]
    if handler then
        handler(data)
    end
end
