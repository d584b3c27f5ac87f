-- MainScene as the game's Lua sets it up: the merge grid (MergePanel with its 12 MergeArea slots), the
-- battle field (spawn points, scrolling backgrounds), the pools and the managers, all made and joined
-- through their public fields and setters, and the tutorial overlay; and the game's rules answering the
-- managers' events, in their plainest form. Every event heard is logged in M.events as {name, args...}
-- and printed as one line.
local UE = CS.UnityEngine
local MW = CS.MergeWeapons
local GameObject = UE.GameObject
local Bundles = CS.BundleMgr.Instance

local AUDIO = "Assets/Modular/Main/Res_Default/AudioMain/"
local VFX = "Assets/Modular/Main/Res_Default/VFX/"
local BG = "Assets/Modular/Main/Res_Default/View/Hall/BattleBgs/"
local TUTORIAL = "Assets/Modular/Main/Res_Default/View/Hall/Tutorial/Tutorial.prefab"

local M = { events = {} }

M.bundles = {
    "main/res_default/audiomain.ab", "main/res_default/vfx.ab", "main/res_default/view/hall/character.ab",
    "main/res_default/view/hall/battlebgs.ab", "games/weapons.ab", "games/monsters.ab",
    "main/res_default/view/hall/tutorial.ab", "main/res_default/view/hall/materials.ab",
}

-- Loads the scene's bundles, then calls onLoaded; onProgress, if given, hears (loaded, count) after each.
function M.load(onLoaded, onProgress)
    local left = #M.bundles
    for _, name in ipairs(M.bundles) do
        Bundles:LoadBundle(name, function()
            left = left - 1
            if onProgress then onProgress(#M.bundles - left, #M.bundles) end
            if left == 0 then onLoaded() end
        end)
    end
end

local function object(name, parent, rect)
    local go = rect and GameObject(name, typeof(UE.RectTransform)) or GameObject(name)
    if parent then go.transform:SetParent(parent.transform, false) end
    return go
end

local function add(go, class)
    return go:AddComponent(typeof(class))
end

local function at(go, x, y)
    go.transform.localPosition = UE.Vector3(x, y, 0)
    return go
end

-- Builds the scene's objects; returns them by role.
function M.build()
    local s = {}
    local camera = object("Main Camera")
    camera.tag = "MainCamera"
    add(camera, UE.Camera)
    local canvas = object("Canvas", nil, true)
    add(canvas, UE.Canvas)
    local pools = object("Pools")
    local function pool(name)
        return add(object(name, pools), CS.PathologicalGames.SpawnPool)
    end

    -- the merge grid: 12 slots, 3 rows of 4
    local panelObject = object("MergePanel", canvas, true)
    local panel = add(panelObject, MW.MergePanel)
    s.areas = {}
    for i = 0, 11 do
        local slot = at(object("MergeArea" .. i, panelObject, true), (i % 4 - 1.5) * 200, -300 - (i // 4) * 200)
        slot.tag = "MergeArea"
        local area = add(slot, MW.MergeArea)
        area.AreaIndex = i
        area.ImageEmptyWeapon = add(object("Empty", slot, true), UE.UI.Image)
        s.areas[i] = slot
    end
    for _, name in ipairs({ "AnimWeaponOne", "AnimWeaponTwo" }) do
        local image = object(name, canvas, true)
        image:SetActive(false)
        panel[name] = add(image, UE.UI.Image)
    end
    s.equipment = add(object("EquipmentManager"), MW.EquipmentManager)
    s.equipment:SetMergePanel(panel)
    s.equipment.EquipmentPool = pool("EquipmentPool")

    s.vfx = add(object("VFXManager"), MW.VFXManager)
    s.vfx.vfxPool = pool("VfxPool")
    s.vfx.uiEffectContainer = object("Effects", canvas, true)
    local swordEffects = CS.System.Array.CreateInstance(typeof(GameObject), 1)
    swordEffects[0] = Bundles:LoadPrefab(VFX .. "Res/SwordAttack/vfxSwordAttack1.prefab")
    s.vfx.vfxS12SwordAttackEffectList = swordEffects

    -- the battle field: the hero stands on the left, monsters come in from the right
    local field = object("BattleField")
    local background = object("Background", field)
    local switcher = add(background, MW.BackgroundSwitcher)
    local function layer(name, sprite, x, scroll)
        local go = at(object(name, background), x, 0)
        local renderer = add(go, UE.SpriteRenderer)
        renderer.sprite = Bundles:LoadSprite(BG .. sprite)
        if scroll then
            local move = add(go, MW.BackgroundMove)
            move.bgSprite = renderer
            move.OriginalMoveSpeed = 2
        end
        return renderer
    end
    switcher.sprBack = layer("Back", "bg1_back.png", 0, false)
    switcher.sprFront1 = layer("Front1", "bg1_front.png", 0, true)
    switcher.sprFront2 = layer("Front2", "bg1_front.png", 20.48, true)

    s.battle = add(object("BattleManager"), MW.BattleManager)
    s.battle.characterSpawnPos = at(object("HeroSpawnPos", field), -3, 0).transform
    s.battle.heroSpawnPool = pool("HeroPool")
    s.battle.backgroundSwitcher = switcher
    local failed = object("StageFailedFeedback", field)
    s.battle.stageFailedFeedback = add(failed, CS.MoreMountains.Feedbacks.MMFeedbacks)
    add(failed, MW.FeedbackPlayAudioEx).SfxPath = AUDIO .. "StageFailed.wav"
    local spawned = object("HeroSpawnFeedback", field)
    s.battle.heroSpawndFeedback = add(spawned, CS.MoreMountains.Feedbacks.MMFeedbacks)
    add(spawned, MW.FeedbackInstantiateVFX).VfxToInstantiate = Bundles:LoadPrefab(VFX .. "vfxNewWeaponSmoke.prefab")

    local monsterObject = object("MonsterManager")
    s.monsters = add(monsterObject, MW.MonsterManager)
    s.monsters.MonsterSpawner = add(monsterObject, MW.ServerMonsterSpawner)
    s.monsters.spawnPoint = at(object("MonsterSpawnPoint", field), 8, 0).transform
    s.monsters.monsterPool = pool("MonsterPool")

    -- the clocks of the hall: the offline reward and the daily reset
    local function clock(name, class)
        local go = object(name, canvas, true)
        add(go, UE.UI.Text)
        return add(go, class)
    end
    s.rewardClock = clock("RewardClock", MW.CountdownText)
    s.dailyClock = clock("DailyClock", MW.CountdownToMidnightText)

    -- the tutorial overlay, over everything else on the canvas
    s.tutorial = UE.Object.Instantiate(Bundles:LoadPrefab(TUTORIAL), canvas.transform):GetComponent(typeof(MW.TutorialManager))

    CS.AudioMgr.Instance:PlayMusic(AUDIO .. "BGM.wav", true, 0)
    return s
end

local function log(name, ...)
    table.insert(M.events, { name, ... })
    print(name, ...)
end

-- The rules: a merge of two equal weapons makes one of the next level (two of the weapon list's highest
-- level swap instead), a drop on an empty slot moves, on another level swaps, a chest opens into a
-- level-0 weapon; the hero asks for monsters from opts.wave ({id, hp, damage, level, boss} in turn, the
-- next after each kill) and a lost fight is a failed stage.
function M.bindRules(s, opts)
    local em, bm, mm = s.equipment, s.battle, s.monsters
    em:Init(opts.maxLevel or 5)
    em:RegisterDragBeginEvent(function(pos) log("dragBegin", pos) end)
    em:RegisterDragEndEvent(function(pos, hit) log("dragEnd", pos, hit and hit.name) end)
    em:RegisterMergeEvent(function(level1, pos1, level2, pos2, kind)
        log("merge", level1, pos1, level2, pos2, kind)
        if level1 + 1 < em.weaponConfigrationData.EquimentConfigList.Length then
            em:DoMergeEquipment(pos1, pos2, level1 + 1, tostring((level1 + 2) * 10), function() log("merged", pos2, level1 + 1) end)
        else
            em:SwitchEquipmentPos(pos1, pos2)
        end
    end)
    em:RegisterMoveEvent(function(from, to)
        log("move", from, to)
        em:MoveEquipment(from, to)
    end)
    em:RegisterSwitchPosEvent(function(pos1, pos2)
        log("switch", pos1, pos2)
        em:SwitchEquipmentPos(pos1, pos2)
    end)
    em:RegisterClickChestWeaponEvent(function(pos)
        log("chest", pos)
        em:CreateNewEquipment(0, pos, "10", true, false)
    end)

    local wave, turn = opts.wave or {}, 1
    local function spawnNext()
        local m = wave[turn]
        if m then
            turn = turn + 1
            mm:CreateAMonster(m.id, m.hp, m.damage, m.level or 1, m.boss or false, 0)
        end
    end
    bm:RegisterTryeRequestMonsterEvent(function()
        log("requestMonster")
        spawnNext()
    end)
    bm:RegisterMonsterDieEvent(function(weaponLevel)
        log("monsterDie", weaponLevel)
        spawnNext()
    end)
    mm:RegisterMonsterDieEvent(function() log("monsterRemoved") end)
    s.tutorial:RegisterTutorialExitEvent(function(name) log("tutorialExit", name) end)
    s.tutorial:RegisterStageExitEvent(function(name, stage) log("stageExit", name, stage) end)
    s.tutorial:RegisterCloseAllViewEvent(function() log("closeAllView") end)
    bm:RegisterHeroDieEvent(function()
        log("heroDie")
        turn = turn - 1
        bm:StageFailed()
    end)
end

return M
