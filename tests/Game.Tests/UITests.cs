/*
 * Builds UI and scene objects from Lua, lets frames run, and checks how the game's components have
 * moved, rolled, drawn, fitted and reported them. Every chunk passes through Lua, which puts
 * Prelude in front of it, so rect, at and drag are defined anew on each call. drag works on the
 * globals sr and pv, which a chunk must set first. Results come back as object arrays. Round turns
 * doubles into three-place values and Lua integers, which arrive as long, into int, so the
 * expected arrays can hold plain literals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The UI and scene components, added and driven from Lua in the running game.</summary>
    public class UITests
    {
        /// <summary>
        /// rect parents with worldPositionStays false, so a child keeps its local layout. drag
        /// sends each phase (begin, drag, end) to the ScrollRect before the PageView, starting at x
        /// 0 and ending at the given x.
        /// </summary>
        const string Prelude = @"UE = CS.UnityEngine
            function rect(name, parent) local go = UE.GameObject(name)
                local rt = go:AddComponent(typeof(UE.RectTransform))
                if parent then rt:SetParent(parent, false) end return go, rt end
            function at(x) local e = UE.EventSystems.PointerEventData(nil) e.position = UE.Vector2(x, 0) return e end
            function drag(x) for _, h in ipairs({sr, pv}) do h:OnBeginDrag(at(0)) end
                for _, h in ipairs({sr, pv}) do h:OnDrag(at(x)) end
                for _, h in ipairs({sr, pv}) do h:OnEndDrag(at(x)) end end ";

        static object[] Lua(string chunk) { return TestGame.Lua(Prelude + chunk); }

        [Fact]
        public void PageViewSnapsToTheNearestPageAfterADrag()
        {
            TestGame.Boot();
            // The view is 300 wide and holds four pages, which the results below show laid 300
            // apart. Content x runs from 450 at page 0 to -450 at page 3, leaving 900 px hidden.
            Lua(@"local go, view = rect('pages') view.sizeDelta = UE.Vector2(300, 200)
                local _, content = rect('content', view)
                for i = 1, 4 do rect('page' .. i, content) end
                pv = go:AddComponent(typeof(CS.PageView)) sr = go:GetComponent(typeof(UE.UI.ScrollRect))
                sr.content = content pv.content = content
                pv:Init(false) pv:pageTo(0, false)
                turned = {} pv.pageTurn = function(i) turned[#turned + 1] = i end
                function state() return pv:GetPageIndex(), sr.horizontalNormalizedPosition, content.anchoredPosition.x, #turned, turned[#turned] end
                drag(-30)");
            // Forty frames give the snap time to finish before state is read.
            TestGame.Frames(40);
            // 30 of 900 hidden px, projected twice further, is still nearest page 0: back, no turn.
            Assert.Equal(new object[] { 0, 0.0, 450.0, 0, null }, Round(Lua("return state()")));
            // 100 px is 0.111 of the 900 hidden px; projected to 0.222, that is nearer page 1 at
            // 0.333 than page 0, so the view turns once to page 1.
            Lua("drag(-100)");
            TestGame.Frames(40);
            Assert.Equal(new object[] { 1, 0.333, 150.0, 1, 1 }, Round(Lua("return state()")));
            // An animated pageTo also fires pageTurn, which makes 3 the second recorded turn.
            Lua("pv:pageTo(3, true)");
            TestGame.Frames(40);
            Assert.Equal(new object[] { 3, 1.0, -450.0, 2, 3 }, Round(Lua("return state()")));
            // A single page: a drag settles back on it.
            Lua(@"for i = 3, 1, -1 do UE.Object.DestroyImmediate(pv.content:GetChild(i).gameObject) end
                pv:Init(false) drag(-30)");
            // With pages 3 to 1 destroyed and Init run again, the single page fills the view.
            // Nothing is hidden, so the drag settles at x 0.
            TestGame.Frames(40);
            Assert.Equal(new object[] { 0, 0.0, 0.0 }, Round(Lua("return pv:GetPageIndex(), sr.horizontalNormalizedPosition, pv.content.anchoredPosition.x")));
        }

        static object[] Round(object[] r)
        {
            // Values that are neither double nor long pass through unchanged, so strings, booleans
            // and nil keep their form.
            return System.Array.ConvertAll(r, v => v is double d ? (object)System.Math.Round(d, 3) : v is long l ? (int)l : v);
        }

        [Fact]
        public void TextRollRollsItsQueueKeepingTheLastNMax()
        {
            TestGame.Boot();
            // Scaled, as under a canvas fitted to the screen.
            Lua(@"local roll = UE.GameObject('roll') roll.transform.localScale = UE.Vector3(2, 2, 1)
                slots = {UE.GameObject('line0'), UE.GameObject('line1')}
                for i, s in ipairs(slots) do s:AddComponent(typeof(UE.UI.Text))
                    s.transform:SetParent(roll.transform, false) s.transform.localPosition = UE.Vector3(0, 30 - 30 * i, 0) end
                tr = roll:AddComponent(typeof(CS.TextRoll)) tr.TextArray = slots
                function shown() for _, s in ipairs(slots) do if math.abs(s.transform.localPosition.y) < 0.5 then
                    return s:GetComponent(typeof(UE.UI.Text)).text end end end");
            TestGame.Frames(1);
            // Four lines are queued; with a last argument of 3, the sequence below keeps only
            // three once 'a' has shown.
            Lua("tr:InitTweenInfo(1, 0.5, 3) for _, s in ipairs({'a', 'b', 'c', 'd'}) do tr:AddToShow(s) end");
            var seen = new List<string>();
            // Six samples are taken, the first after 60 frames and then one every 90, each reading
            // the text of the slot sitting at y 0.
            for (int i = 0; i < 6; i++)
            {
                TestGame.Frames(i == 0 ? 60 : 90);   // mid-interval: 1.0 s, 2.5 s, 4.0 s ...
                seen.Add((string)Lua("return shown()")[0]);
            }
            // 'a' shows first, then leaves the queue of three; b, c, d cycle.
            Assert.Equal(new[] { "a", "b", "c", "d", "b", "c" }, seen);
            // The hidden line waits one line below.
            Assert.Equal(new object[] { -30.0 }, Round(Lua("return slots[1].transform.localPosition.y + slots[2].transform.localPosition.y")));
        }

        [Fact]
        public void FreePhoneRollStopsOnTheChosenItemAndCallsBack()
        {
            TestGame.Boot();
            // The items start fully transparent. pulse is an endless scale tween listed in
            // DisableTween, so its scale shows whether the roll has paused it.
            Lua(@"items = {} for i = 1, 4 do items[i] = UE.GameObject('item' .. i) items[i]:AddComponent(typeof(UE.UI.Image)).color = UE.Color(1, 1, 1, 0) end
                pulse = UE.GameObject('pulse'):AddComponent(typeof(CS.DG.Tweening.DOTweenAnimation))
                pulse.animationType = CS.DG.Tweening.DOTweenAnimation.AnimationType.Scale pulse.endValueFloat = 2 pulse.loops = -1
                fr = UE.GameObject('prize'):AddComponent(typeof(CS.FreePhoneRoll))
                fr.objs = items fr.DisableTween = {pulse}
                function alphas() local a = {} for i = 1, 4 do a[i] = items[i]:GetComponent(typeof(UE.UI.Image)).color.a end
                    return table.concat(a, ','), done, pulse.transform.localScale.x end");
            TestGame.Frames(1);
            // Item 2 is passed as the stopping choice, along with a callback that sets the global
            // done.
            Lua("fr:StartRoll(2, function() done = true end)");
            TestGame.Frames(150);
            // At 2.5 s the roll is under way; the pulse's scale is saved here to compare 2.5 s
            // later.
            object[] rolling = Lua("return alphas()");
            TestGame.Frames(150);
            Assert.Equal(rolling[2], Lua("return alphas()")[2]);   // the pulse is paused while rolling
            // done is still nil at 5 s because the callback waits until the roll stops.
            Assert.Null(Lua("return alphas()")[1]);
            TestGame.Frames(40);   // 5.6 s in all
            object[] r = Lua("return alphas()");
            // Index 1 is zero-based, so it is the second alpha in the string and items[2] in Lua.
            Assert.Equal("0.0,1.0,0.0,0.0", r[0]);   // (4 + 2 - 1) % 4: item 1 stays visible
            Assert.Equal(true, r[1]);
            Assert.NotEqual(rolling[2], r[2]);   // and plays again after
        }

        [Fact]
        public void OutlineExAddsFourOffsetCopiesThroughItsWrapper()
        {
            TestGame.Boot();
            // The text is red at half alpha and the effect colour is white. With
            // isEffectByTextColor set, the outline copies take the text's colour, as the colour
            // checks below show.
            var vh = (VertexHelper)Lua(@"local go = UE.GameObject('label')
                go:AddComponent(typeof(UE.UI.Text)).color = UE.Color(1, 0, 0, 0.5)
                local outline = go:AddComponent(typeof(CS.OutlineEx))
                outline.isEffectByTextColor = true outline.effectColor = UE.Color.white outline.effectDistance = UE.Vector2(2, 3)
                local vh, white = UE.UI.VertexHelper(), UE.Color32(255, 255, 255, 255)
                for _, p in ipairs({{0, 0}, {0, 10}, {20, 10}, {20, 0}}) do vh:AddVert(UE.Vector3(p[1], p[2], 0), white, UE.Vector2.zero) end
                vh:AddTriangle(0, 1, 2) vh:AddTriangle(2, 3, 0)
                outline:ModifyMesh(vh)
                return vh, vh.currentVertCount")[0];
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            // Two triangles give six stream vertices, and four outline copies plus the original
            // make 30.
            Assert.Equal(30, verts.Count);
            // The copies come in the order +x+y, +x-y, -x+y, -x-y, with the unshifted original
            // last.
            var offsets = new[] { new Vector3(2, 3), new Vector3(2, -3), new Vector3(-2, 3), new Vector3(-2, -3), Vector3.zero };
            // The corners follow the quad's triangle order: 0, 1, 2, then 2, 3, 0.
            var corners = new[] { new Vector3(0, 0), new Vector3(0, 10), new Vector3(20, 10), new Vector3(20, 10), new Vector3(20, 0), new Vector3(0, 0) };
            for (int i = 0; i < 30; i++)
            {
                // i % 6 picks the corner within a copy and i / 6 picks the copy. For example,
                // vertex 20 is corner (20,10) shifted by (-2,-3) to (18,7).
                Assert.Equal(corners[i % 6] + offsets[i / 6], verts[i].position);
                Color32 c = verts[i].color;
                // The 24 outline vertices carry red with alpha 0.5, stored as 128; the original
                // six keep the white they were added with.
                Assert.Equal(i < 24 ? new[] { 255, 0, 0, 128 } : new[] { 255, 255, 255, 255 }, new int[] { c.r, c.g, c.b, c.a });
            }
        }
        [Fact]
        public void HelpersSizeFollowFaceDestroyAndRebind()
        {
            TestGame.Boot();
            // Screen.height is raised to 2160 before any frame runs, so the components see the
            // taller screen while they update.
            Lua(@"local bar, brt = rect('waves') bar:AddComponent(typeof(UE.UI.HorizontalLayoutGroup)).spacing = 10
                for i = 1, 4 do local item, irt = rect('wave' .. i, brt) irt.sizeDelta = UE.Vector2(40, 40) item:SetActive(i ~= 2) end
                bar:AddComponent(typeof(CS.StageWaveInfoAutoFitWidth))
                UE.Screen.height = 2160
                local _, list = rect('list')
                list.gameObject:AddComponent(typeof(CS.AutoResizeScrollView))
                local canvas, crt = rect('canvas') crt.sizeDelta = UE.Vector2(750, 1334) canvas:AddComponent(typeof(UE.UI.CanvasScaler))
                canvas:AddComponent(typeof(CS.AudoCullCanvasByScreen)) crt.position = UE.Vector3(1, 0, 0)
                local cam = UE.GameObject('cam'):AddComponent(typeof(UE.Camera)) cam.transform.position = UE.Vector3(0, 10, -10)
                blood = UE.GameObject('blood'):AddComponent(typeof(CS.BloodLookAt)) blood.lookCamera = cam
                player = UE.GameObject('player').transform
                follow = UE.GameObject('follower'):AddComponent(typeof(CS.CameraFollow)) follow.transform.position = UE.Vector3(0, 0, -10)
                follow:Init(player) player.position = UE.Vector3(10, 0, 0)
                boom = UE.GameObject('boom') boom:AddComponent(typeof(CS.AutoDestroy)).lifeTime = 0.5
                local r = UE.GameObject('model'):AddComponent(typeof(UE.MeshRenderer)) r.material = UE.Material(UE.Shader.Find('Std'))
                shader = r.material.shader r.gameObject:AddComponent(typeof(CS.ReApplyShaders))
                up = UE.GameObject('upgrade'):AddComponent(typeof(CS.UpgradeLayer)) up.txtMsg = up.gameObject:AddComponent(typeof(UE.UI.Text))
                function result() return brt.rect.width, list.offsetMin.y, crt.sizeDelta.x, blood.transform.forward.y,
                    follow.transform.position.x, follow.transform.position.z, boom:Equals(nil), r.material.shader == shader, up.txtMsg.gameObject == up.gameObject end");
            // 120 frames is two seconds at the 60 frames a second the other timings use, well past
            // AutoDestroy's 0.5 s.
            TestGame.Frames(120);
            // The height is restored only after the frames, once the components have already
            // worked with 2160.
            Screen.height = 1920;
            // Three active waves of 40 spaced 10; -50 * 2160/1080 over 1344/750; 375 - 1 unit * 100 px;
            // its back (the bar's face) to the camera, 45 degrees up; most of the 10-unit gap closed; gone after 0.5 s; the
            // Linux player keeps its shaders (ReApplyShaders rebinds in the macOS editor only).
            Assert.Equal(new object[] { 100.0, -55.804, 275.0, -0.707, 10.0, -10.0, true, true, true }, Round(Lua("return result()")));
        }
        [Fact]
        public void BulletControlFliesToTheHitBoneAndReportsTheHitToLua()
        {
            TestGame.Boot();
            // hitMonster records the report's four fields and the bullet's distance from the hit
            // bone at that moment; hitDieMonster records which control died. The bone sits 2 above
            // a monster 10 ahead, about 10.2 from a bullet starting at the origin.
            Lua(@"CSHandlers.hitMonster = function(d) hit = d.funName .. ' ' .. d.memberId .. ' ' .. d.indexId .. ' ' .. d.bulletId
                    gap = UE.Vector3.Distance(bullet.transform.position, mc:getHitBonePos()) end
                CSHandlers.hitDieMonster = function(d) dead = d.monsterControl end
                local monster = UE.GameObject('monster') monster.transform.position = UE.Vector3(0, 0, 10)
                mc = monster:AddComponent(typeof(CS.MonsterControl)) mc.isActive = true mc.indexId = 7
                mc.hitBone = UE.GameObject('bone').transform mc.hitBone:SetParent(monster.transform, false) mc.hitBone.localPosition = UE.Vector3(0, 2, 0)
                function shoot(id) local b = UE.GameObject('bullet'):AddComponent(typeof(CS.BulletControl))
                    b.isActive = true b.indexId = id b.memberId = 1 b.moveSpeed = 6 b.length = 0.5 b.prefabPath = 'fx/bullet.prefab'
                    b.targetMonster = monster b.monsterTransform = monster.transform b:Init() return b end
                bullet = shoot(3)");
            // 90 frames is 1.5 s, covering 9 units, while the whole flight needs about 1.7 s.
            TestGame.Frames(90);   // 10.2 units at 6 a second: not there yet
            Assert.Null(Lua("return hit")[0]);
            // With 120 frames in all, 2 s covers 12 units, which is past the bone.
            TestGame.Frames(30);
            object[] r = Lua("return hit, gap, bullet.gameObject.activeInHierarchy");
            Assert.Equal("hitMonster 1 7 3", r[0]);
            // With a length of 0.5: sqrt(sqrt(0.5 / 2)) = sqrt(0.5) = 0.707, the top of the
            // accepted range.
            Assert.InRange((double)r[1], 0.6, 0.71);   // a hit within sqrt(sqrt(length / 2)) of the bone
            Assert.Equal(false, r[2]);   // back in the pool
            // A dead target is reported with its control object.
            Lua("mc.isActive = false shoot(4)");
            TestGame.Frames(120);
            Assert.Equal(true, Lua("return dead == mc")[0]);
            // The objects pooled by the two shots are released before another test runs.
            ObjectPool.Instance.ReleaseAll();
        }
    }
}
