/*
 * Tests the merge grid and battle of MainScene by driving its managers from Lua, as the game's own
 * scripts do. Scene boots the game, loads and builds the scene through mainscene.lua into the Lua
 * global s, and binds the given rules. Events drains scene.events on each call, so every assertion
 * sees only what happened since the previous one. Grid reads the twelve slots. Drag replays the
 * EventSystem drag calls on a weapon. HitsUntil advances frames, turns new DamagePopup objects
 * into hit strings and collects events until a given one appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MergeWeapons;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// MainScene's merge grid and battle, built and driven from Lua by Assets/Modular/mergeweapons/mainscene.lua
    /// as the game's Lua does; scene.events logs what the managers' events told Lua.
    /// </summary>
    public class MergeBattleTests
    {
        /// <summary>Boots the game, loads the scene's bundles, builds the scene and binds the rules (a Lua table).</summary>
        internal static void Scene(string rules)
        {
            TestGame.Boot();
            // The audio player died with the engine reset; a new process would make a new one.
            typeof(AudioMgr).GetField("_isRelease", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            TestGame.Lua("scene = require('mergeweapons.mainscene'); scene.events = {}; scene.load(function() loaded = true end)");
            Assert.True(TestGame.RunUntil(() => TestGame.Env.Global.Get<bool>("loaded")));
            // s is global: Grid, the drag chunks and the tests all read the built scene from it.
            TestGame.Lua("s = scene.build(); scene.bindRules(s, " + rules + ")");
            // Lets one frame run before a test acts on the scene.
            TestGame.Frames(1);
        }

        /// <summary>
        /// Only the chunk's first value, as a string, or null when it is nil.
        /// </summary>
        internal static string Lua(string chunk) { return TestGame.Lua(chunk)[0]?.ToString(); }

        /// <summary>The events logged since the last call, as "name args;...".</summary>
        internal static string Events()
        {
            // An event such as {'merge', 0, 0, 0, 1, 0} becomes "merge 0 0 0 1 0"; events are
            // joined with ';', and nothing logged gives "".
            return Lua(@"local t = {}
                for _, e in ipairs(scene.events) do local p = {} for i, v in ipairs(e) do p[i] = tostring(v) end t[#t + 1] = table.concat(p, ' ') end
                scene.events = {}
                return table.concat(t, ';')");
        }

        /// <summary>Each slot's weapon level or "-", with "E" while its empty-slot image shows.</summary>
        static string Grid()
        {
            // Slots 0–11 in order; for example "-E 1" means slot 0 is empty and shows its empty
            // image, and slot 1 holds level 1.
            return Lua(@"local t = {}
                for i = 0, 11 do
                    local w = s.areas[i]:GetComponentInChildren(typeof(CS.MergeWeapons.BaseEquipment))
                    t[#t + 1] = (w and tostring(w.EquipmentLevel) or '-') .. (s.areas[i].transform:Find('Empty').gameObject.activeSelf and 'E' or '')
                end
                return table.concat(t, ' ')");
        }

        /// <summary>A drag as the EventSystem makes it: begin, drag, end over the drop target (the raycast hit).</summary>
        internal const string Drag = @"function drag(weapon, target)
                local ed = CS.UnityEngine.EventSystems.PointerEventData(nil)
                ed.pointerId = 1
                weapon:OnBeginDrag(ed)
                weapon:OnDrag(ed)
                local hit = CS.UnityEngine.EventSystems.RaycastResult()
                hit.gameObject = target
                ed.pointerCurrentRaycast = hit
                weapon:OnEndDrag(ed)
            end";

        [Fact]
        public void DragOntoAnEqualWeaponMergesIntoTheNextLevel()
        {
            Scene("{maxLevel = 5}");
            // Two level-0 weapons go into slots 0 and 1, and the first is dragged onto the second.
            TestGame.Lua(Drag + @"
                a = s.equipment:CreateNewEquipment(0, 0, '10', false, true)
                s.equipment:CreateNewEquipment(0, 1, '10', false, true)
                drag(a, s.areas[1])");
            Assert.Equal("dragBegin 0;dragEnd 0 MergeArea1;merge 0 0 0 1 0", Events());

            // The merge finishes over the following frames: slot 0 empties and slot 1 holds the
            // level-1 weapon.
            TestGame.Frames(30);
            Assert.Equal("merged 1 1", Events());
            Assert.Equal("-E 1 -E -E -E -E -E -E -E -E -E -E", Grid());
            // The level text reads "2" for EquipmentLevel 1, and the sprite follows the same
            // number.
            Assert.Equal("Sword_lv1_area1 2 weapons_2", Lua(@"local w = s.areas[1]:GetComponentInChildren(typeof(CS.MergeWeapons.BaseEquipment))
                return w.name .. ' ' .. w.LevelText.text .. ' ' .. w.ImageEquipment.sprite.name"));
        }

        [Fact]
        public void DropOnAnEmptySlotMovesAndOnAnotherLevelSwaps()
        {
            Scene("{maxLevel = 5}");
            TestGame.Lua(Drag + @"
                a = s.equipment:CreateNewEquipment(0, 0, '10', false, true)
                s.equipment:CreateNewEquipment(1, 1, '20', false, true)
                drag(a, s.areas[5])");
            Assert.Equal("dragBegin 0;dragEnd 0 MergeArea5;move 0 5", Events());
            // The level-0 weapon moved to slot 5; the level-1 weapon stays in slot 1.
            Assert.Equal("-E 1 -E -E -E 0 -E -E -E -E -E -E", Grid());

            TestGame.Lua("drag(a, s.areas[1])");
            TestGame.Frames(30);
            // Different levels swap: dragging the level-0 weapon from 5 onto the level-1 one at 1
            // exchanges their slots.
            Assert.Equal("dragBegin 5;dragEnd 5 MergeArea1;switch 5 1", Events());
            Assert.Equal("-E 0 -E -E -E 1 -E -E -E -E -E -E", Grid());

            // The wrapper's event: "+" adds a Lua function, "-" takes it away again.
            TestGame.Lua(@"function onChest(pos) chests = (chests or '') .. pos end
                s.equipment:OnClickChestWeaponEvent('+', onChest)
                s.equipment:CreateChestWeapon(7):GetComponent(typeof(CS.MergeWeapons.ChestWeapon)):OnClickChest()");
            Assert.Equal("chest 7", Events());
            // The chest in slot 7 counts as a level-0 BaseEquipment in the grid.
            Assert.Equal("-E 0 -E -E -E 1 -E 0 -E -E -E -E", Grid());
            TestGame.Lua("s.equipment:OnClickChestWeaponEvent('-', onChest) s.equipment:CreateChestWeapon(8):GetComponent(typeof(CS.MergeWeapons.ChestWeapon)):OnClickChest()");
            Assert.Equal("chest 8", Events());
            // scene.events still logged chest 8, but chests is unchanged, so the removed Lua
            // handler was not called.
            Assert.Equal("7", TestGame.Env.Global.Get<string>("chests"));

            // Two of the weapon list's highest level do not merge: they swap too.
            TestGame.Lua(@"top = s.equipment:CreateNewEquipment(5, 10, '70', false, true)
                s.equipment:CreateNewEquipment(5, 11, '70', false, true)
                drag(top, s.areas[11])");
            TestGame.Frames(30);
            // A merge event is logged, yet both weapons stay at level 5 and trade slots, so top
            // ends up in slot 11.
            Assert.Equal("dragBegin 10;dragEnd 10 MergeArea11;merge 5 10 5 11 0", Events());
            // Slot 8 holds the second chest, which reads as level 0 too.
            Assert.Equal("-E 0 -E -E -E 1 -E 0 0 -E 5 5", Grid());
            Assert.Equal("MergeArea11", Lua("return top.transform.parent.name"));

            TestGame.Lua("s.equipment:ClearAllEquipments()");
            Assert.Equal("-E -E -E -E -E -E -E -E -E -E -E -E", Grid());
        }

        /// <summary>Runs frames until the event is logged; returns the hits shown meanwhile ("M-30": the monster lost 30).</summary>
        static List<string> HitsUntil(string evt, List<string> events)
        {
            var hits = new List<string>();
            var shown = new HashSet<DamagePopup>();
            Assert.True(TestGame.RunUntil(() =>
            {
                var now = UnityEngine.Object.FindObjectsOfType<DamagePopup>();
                foreach (var p in now.Where(p => !shown.Contains(p)))
                    hits.Add((p.transform.position.x < 0 ? "H" : "M") + p.textMesh.text);
                // Replaced with the current set, so a popup that has been destroyed drops out of
                // the comparison.
                shown = new HashSet<DamagePopup>(now);
                string e = Events();
                if (e != "") events.AddRange(e.Split(';'));
                return events.Contains(evt);
            }, 3000));
            return hits;
        }

        [Fact]
        public void HeroKillsTheMonsterTurnByTurnAndTheSeedRepeatsTheHits()
        {
            var runs = new List<List<string>>();
            for (int run = 0; run < 2; run++)
            {
                // One wave entry: a 150 HP monster dealing 10 a hit.
                Scene("{wave = {{id = 2, hp = 150, damage = 10}}}");
                // Seed 1 fixes the random critical hits; the hero gets 100 HP and deals 30 a hit.
                TestGame.Lua("s.battle:SetBattleSeed(1); hero = s.battle:SpawnHero(1, 100, 30, 1, 500, 0)");
                var events = new List<string>();
                var hits = HitsUntil("monsterDie 1", events);
                Assert.Equal(new[] { "requestMonster", "monsterRemoved", "monsterDie 1" }, events);
                runs.Add(hits);

                // The turns alternate, the hero first: 30 a hit, 60 when critical; the monster 10 a hit.
                for (int i = 0; i < hits.Count; i++)
                    Assert.Contains(hits[i], i % 2 == 0 ? new[] { "M-30", "M-60" } : new[] { "H-10" });
                var heroHits = hits.Where(h => h[0] == 'M').Select(h => -int.Parse(h.Substring(1))).ToList();
                // The hits reach 150 only with the last one, which is the killing blow; for
                // example 30 + 60 + 30 + 30 = 150, with 120 before it.
                Assert.True(heroHits.Sum() >= 150 && heroHits.Sum() - heroHits.Last() < 150);
                TestGame.Frames(20);
                // Each monster hit takes 10 of the hero's 100 HP, so two H hits leave the bar at
                // 0.8; compared to 3 decimals.
                Assert.Equal(1 - 0.1f * hits.Count(h => h[0] == 'H'), float.Parse(Lua("return hero:GetComponent(typeof(CS.MergeWeapons.HPBar)).hpImage.fillAmount")), 3);
                Assert.Equal("0 false", Lua("return s.monsters:GetMonsterCount() .. ' ' .. tostring(s.battle.enemyCharacterBattle.gameObject.activeSelf)"));
            }
            Assert.Contains("M-60", runs[0]);
            Assert.Contains("M-30", runs[0]);
            // With the same seed, both runs produce the same hit sequence.
            Assert.Equal(runs[0], runs[1]);
        }

        [Fact]
        public void MonsterKillsTheHeroThenTheStageResets()
        {
            Scene("{wave = {{id = 1, hp = 1000, damage = 60, boss = true}}}");
            // The audio is released and taken up again: the failed-stage sound below still plays.
            TestGame.Lua("CS.AudioMgr.Instance:Release() CS.AudioMgr.Instance:SetEfxVolume(1) hero = s.battle:SpawnHero(1, 100, 30, 1, 0, 0)");
            var events = new List<string>();
            var hits = HitsUntil("heroDie", events);
            // The boss deals 60 against 100 HP, so the hero dies on the second blow (120); the
            // hero strikes first each turn.
            Assert.Equal(new[] { "M-30", "H-60", "M-30", "H-60" }, hits);
            Assert.Equal(new[] { "requestMonster", "heroDie" }, events);
            Assert.Equal("true false", Lua("return tostring(hero:IsDead()) .. ' ' .. tostring(hero.transform:Find('HPBar').gameObject.activeSelf)"));
            // Struck again once dead, the hero does not die a second time.
            TestGame.Lua("boss = s.battle.enemyCharacterBattle; hero:Damage(boss, 60, false, hero.transform.position)");

            // StageFailed: the failed-stage effect, the boss leaves, then the hero lives again and asks for a monster.
            Assert.True(TestGame.RunUntil(() => Lua("return tostring(boss.gameObject.activeSelf)") == "false"));
            // The log line occurs once, even after the extra blow on the dead hero.
            Assert.Equal(1, TestGame.Log.Split("destory ....").Length - 1);
            Assert.Equal("true", Lua("return tostring(hero:IsDead())"));
            Assert.Equal("shown", Lua(@"local c = CS.MergeWeapons.VFXManager.Instance.uiEffectContainer.transform
                for i = 0, c.childCount - 1 do if c:GetChild(i).name:find('^BattleFailed') then return 'shown' end end"));
            // The stage-failed sound plays even though the audio was released earlier in this
            // test.
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => a.clip.name == "stagefailed");
            events.Clear();
            HitsUntil("requestMonster", events);
            TestGame.Frames(20);
            // Once the stage resets, the hero is alive again and its HP bar is full.
            Assert.Equal("false true 1.0", Lua("return tostring(hero:IsDead()) .. ' ' .. tostring(hero.transform:Find('HPBar').gameObject.activeSelf) .. ' ' .. hero:GetComponent(typeof(CS.MergeWeapons.HPBar)).hpImage.fillAmount"));
        }

        [Fact]
        public void ForceStopCallsBackOnceTheAttackIsOver()
        {
            Scene("{wave = {{id = 1, hp = 1000, damage = 10}}}");
            TestGame.Lua("hero = s.battle:SpawnHero(1, 100, 30, 1, 0, 0)");
            // Waits until the hero has moved right past x = -2.5 toward the monster, so the stop
            // request comes during an attack.
            Assert.True(TestGame.RunUntil(() => float.Parse(Lua("return hero.transform.position.x")) > -2.5f));
            TestGame.Lua("s.battle:ForceStopBattle(function() table.insert(scene.events, {'stopped', string.format('%.1f', hero.transform.position.x)}) end)");
            var events = new List<string>();
            var hits = HitsUntil("stopped -3.0", events);
            // Only the hit already under way lands. The callback reports the hero at -3.0, left of
            // where it was when the stop was requested.
            Assert.Equal(new[] { "M-30" }, hits);
            Assert.Equal(new[] { "requestMonster", "stopped -3.0" }, events);
        }
    }
}
