-- The game's own Lua scripts are not part of this repository. This main defines, in its plainest
-- working form, the two globals the C# side calls: appInit at start, CSCallLuaFun for C# events.
-- From appInit the game goes on to MainScene behind the loading layer, sets the scene up with
-- mergeweapons/mainscene.lua, buys two weapons and sends the hero into a short wave.
local C = CS.LuaCall
local scene = require("mergeweapons.mainscene")

local LOADING_AB = "main/res_default/view/loading.ab"
local LOADING_LAYER = "Assets/Modular/Main/Res_Default/View/Loading/LoadingLayer.prefab"

-- Handlers for C# events, by the funName that LuaMgr.Call2Lua sets.
CSHandlers = {}

-- MainScene has arrived: its bundles fill the loading bar from 30 to 100, then the scene is built
-- and, once its objects have started, the weapons are bought and the hero comes.
local function setUpMainScene()
    print("MainScene")
    scene.load(function()
        local s = scene.build()
        scene.bindRules(s, { wave = { { id = 1, hp = 60, damage = 10 }, { id = 2, hp = 90, damage = 10 } } })
        C.SchedulerCreate("battle", 0, 1, 0, function()
            s.equipment:CreateNewEquipment(0, 0, "10", true, true)
            s.equipment:CreateNewEquipment(0, 1, "10", true, true)
            print("hero " .. s.battle:SpawnHero(1, 100, 30, 1, 0, 0).name)
        end)
    end, function(loaded, count)
        local progress = 30 + 70 * loaded // count
        print("loading " .. progress)
        C.SetLoadingProgress(progress)
    end)
end

function appInit(param)
    print("main.lua appInit")
    -- From the next frame on: the turn to MainScene, then a look each frame for its arrival.
    local turned = false
    C.SchedulerCreate("mainScene", 0, 0, 0, function()
        if not turned then
            turned = true
            C.LoadBundle(LOADING_AB, function()
                C.Trun2NextScene("MainScene", scene.bundles[1], LOADING_LAYER, "Loading...", nil)
            end)
        elseif CS.UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainScene" then
            C.SchedulerStop("mainScene")
            setUpMainScene()
        end
    end)
end

function CSCallLuaFun(data)
    local handler = CSHandlers[data.funName]
    if handler then
        handler(data)
    end
end
