/*
 * Tests Lua helpers on LuaCall that bind a Lua script to a prefab instance, pool objects, run
 * schedulers on the frame clock and load textures from files, plus the C# zip and gzip helpers in
 * ZipUtil. Boot builds on AssetTests.Boot, resets the Lua table log and waits for test/items.ab,
 * so Item prefabs then load at once. The test.item script appends lifecycle entries to log and
 * counts frames in its table's frames field, as the assertions read them. The local Lua helper
 * prefixes every chunk with C = CS.LuaCall and returns all of the chunk's values.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Lua scripts on objects, pools, schedulers, files and zips, driven from Lua through LuaCall.</summary>
    public class LuaObjectTests
    {
        static object[] Lua(string chunk) { return TestGame.Lua("C = CS.LuaCall " + chunk); }

        static void Boot()
        {
            AssetTests.Boot();
            // log is the table the test.item script appends to; it is emptied here before each
            // test.
            TestGame.Lua("log = {} CS.LuaCall.LoadBundle('test/items.ab', function() loaded = true end)");
            // Unlike other waits, its result is not asserted; a load that fails shows up later as
            // a nil prefab.
            TestGame.RunUntil(() => TestGame.Env.Global.Get<bool>("loaded"));
        }

        [Fact]
        public void LoadPrefabWithAScriptRunsItsLifeCycle()
        {
            Boot();
            // With a script name and a parameter table, LoadPrefab returns the script's Lua table,
            // which holds gameObject; the tag reaches the script, as the "start a" entry shows.
            // Double braces are C#'s escape for a literal brace.
            var evn = (XLua.LuaTable)Lua($"item = C.LoadPrefab('{AssetTests.Item}', 'test.item', {{tag = 'a'}}) return item")[0];
            Assert.Equal("Item", evn.Get<GameObject>("gameObject").name);
            TestGame.Frames(5);
            // After five frames, start has run once and frames is 5, so the script's update ran
            // once per frame.
            Assert.Equal(new object[] { 1, "start a", 5 }, Lua("return #log, log[1], item.frames"));
            // The listeners forward frames and animation events to the Lua functions set on them.
            Lua(@"local go = item.gameObject
                C.AddComponent(go, 'UpdateListener').luaUpdate = function() ups = (ups or 0) + 1 end
                C.AddComponent(go, typeof(CS.AnimEventListener)).animEventFun = function(s) log[#log + 1] = 'listener ' .. s end
                go:SendMessage('onAnimEvent', 'hit') C.BindLua(go, 'test.item', {tag = 'b'})");
            TestGame.Frames(1);
            Lua("CS.UnityEngine.GameObject.Destroy(item.gameObject)");
            TestGame.Frames(2);
            // Expected order: the script's own anim handler, then the listener's, then the rebind
            // from BindLua with tag b, and finally ondestroy after Destroy.
            Assert.Equal(new object[] { "anim hit", "listener hit", "restart b", "ondestroy", 7, 2 }, Lua("return log[2], log[3], log[4], log[5], item.frames, ups"));
        }

        [Fact]
        public void PooledObjectsComeBackOutOfThePool()
        {
            Boot();
            // PreCreate fills the pool with two instances using tag pre; OutPool takes one and
            // starts its script with tag out. Detaching from the pool root keeps a out of the
            // pool's release.
            Lua($@"P = '{AssetTests.Item}'
                C.PreCreate(P, 'test.item', {{tag = 'pre'}}, 2, false)
                a = C.OutPool(P, 'test.item', {{tag = 'out'}}) a.gameObject.transform:SetParent(nil)");
            TestGame.Frames(2);
            // a goes back into the pool and is the first one out again (b). c and d are new
            // objects, different from each other.
            Lua("C.EnterPool(P, a.gameObject, false) b = C.OutPool(P) c = C.OutPool(P) d = C.OutPool(P)");
            // log holds only "start out": pre-created objects and b, taken without a script, log
            // no start.
            Assert.Equal(new object[] { "start out", null, true, false, false }, Lua("return log[1], log[2], b == a.gameObject, c == b, d == c"));
            // Objects taken out stay under the PrefabPool root unless the caller reparents them.
            Assert.Equal("PrefabPool", ((GameObject)Lua("return c")[0]).transform.root.name);
            Lua("b.transform:SetParent(nil) C.ReleaseObjectPool()");
            TestGame.Frames(1);
            // ReleaseObjectPool destroyed c, still under the pool root, but not b, which was
            // detached first.
            Assert.False((GameObject)Lua("return c")[0]);
            Assert.True((GameObject)Lua("return b")[0]);
            // A view pre-created on a path pooled without a script gets its own.
            Assert.Equal(true, Lua("C.PreCreate(P, '', nil, 1, false) v = C.PreCreatView(P, 'test.item', {tag = 'view'}) C.ReleaseObjectPool() return v ~= nil")[0]);
        }

        [Fact]
        public void SchedulersFireAtTheirFrameTimesAndStop()
        {
            Boot();
            // Arguments are name, first delay, repeat count, interval and callback; a count of 0
            // repeats until SchedulerStop. hits stores frame numbers counted from start.
            Lua(@"hits, ticks = {}, 0 start = CS.UnityEngine.Time.frameCount
                C.SchedulerCreate('three', 0.5, 3, 0.25, function() hits[#hits + 1] = CS.UnityEngine.Time.frameCount - start end)
                C.SchedulerCreate('endless', 0, 0, 0.1, function() ticks = ticks + 1 end)");
            TestGame.Frames(20);
            Lua("C.SchedulerStop('endless')");
            TestGame.Frames(100);
            // Hits at frames 30, 45 and 60 match a 0.5 s delay and a 0.25 s interval at 60 frames
            // a second: 0.5×60 = 30, then 15 frames each.
            Assert.Equal(new object[] { 3, 30, 45, 60, 4 }, Lua("return #hits, hits[1], hits[2], hits[3], ticks"));
        }

        [Fact]
        public void ZipAndGzipRoundTrip()
        {
            TestGame.Boot();
            string src = Directory.CreateTempSubdirectory().FullName, zip = src + ".zip", outDir = src + "-out", apkDir = src + "-apk/";
            Directory.CreateDirectory(src + "/sub/deep");
            File.WriteAllText(src + "/root.txt", "root");
            File.WriteAllText(src + "/sub/a.txt", "a");
            File.WriteAllBytes(src + "/sub/deep/b.bin", new byte[] { 0, 1, 2, 255 });
            // Compression level 6; Zip returns true once the archive is written.
            Assert.True(ZipUtil.Zip(src, zip, 6));
            ZipUtil.unZip(zip, outDir);
            // A nested file with no directory entry before it.
            using (var nested = ZipFile.Open(src + "-nested.zip", ZipArchiveMode.Create))
                nested.CreateEntry("n/c.txt").Open().Dispose();
            ZipUtil.unZip(src + "-nested.zip", src + "-nested");
            double progress = 0;
            // unApk unpacks from a byte array and reports progress through the callback.
            Assert.True(ZipUtil.unApk(File.ReadAllBytes(zip), apkDir, p => progress = p));
            // Each file becomes "relative path:contents". Latin1 maps every byte 0–255 to one
            // char, so binary files compare as strings.
            string[] Files(string dir) => Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(dir, f) + ":" + Encoding.Latin1.GetString(File.ReadAllBytes(f))).OrderBy(f => f).ToArray();
            Assert.Equal(new[] { "root.txt:root", "sub/a.txt:a", "sub/deep/b.bin:\0\u0001\u0002\u00ff" }, Files(src));
            Assert.Equal(Files(src), Files(outDir));
            Assert.Equal(Files(src), Files(apkDir));
            Assert.True(progress > 0);
            Assert.True(File.Exists(src + "-nested/n/c.txt"));

            // A thousand repeated chars give gzip something to shrink; the trailing multi-byte
            // UTF-8 char checks that the bytes round-trip unchanged.
            byte[] raw = Encoding.UTF8.GetBytes(new string('x', 1000) + "末");
            byte[] gz = ZipUtil.zip(raw);
            Assert.True(gz.Length < raw.Length);
            Assert.Equal(raw, ZipUtil.unzip(gz));
            // String overloads: zip encodes text before compressing, and unzipStr decodes after
            // decompressing.
            Assert.Equal("文字 text", ZipUtil.unzipStr(ZipUtil.zip("文字 text")));
        }

        [Fact]
        public void SavedTextureLoadsBackAndBadFilesFail()
        {
            Boot();
            string dir = Directory.CreateTempSubdirectory().FullName;
            // 3×2 texture with pixel (2, 1) set to red, saved into a folder that does not exist
            // yet; the load callback gets the path and the texture.
            Lua($@"local tex = CS.UnityEngine.Texture2D(3, 2) tex:SetPixel(2, 1, CS.UnityEngine.Color.red)
                CS.FileUtils.Instance:SaveTextureToFile(tex, '{dir}/new/shot.png')
                C.LoadTextureFromLocalFile('{dir}/new/shot.png', function(p, t) shot = t end)");
            // A missing file and one that is no image: the fail callback runs (and the bad file goes).
            File.WriteAllText(dir + "/text.png", "no image");
            Lua($"fails = 0 for _, f in ipairs({{'none', 'text'}}) do C.LoadTextureFromLocalFile('{dir}/' .. f .. '.png', nil, function() fails = fails + 1 end) end");
            // Waits for both: the saved texture loaded and the two fail callbacks run.
            Assert.True(TestGame.RunUntil(() => TestGame.Env.Global.Get<Texture2D>("shot") != null && TestGame.Env.Global.Get<int>("fails") == 2));
            Assert.False(File.Exists(dir + "/text.png"));
            var tex = TestGame.Env.Global.Get<Texture2D>("shot");
            Assert.Equal((3, 2), (tex.width, tex.height));
            // Pixel (2, 1) is at index y × width + x = 1 × 3 + 2 = 5 in the row-major pixel array.
            Assert.Equal(new Color32(255, 0, 0, 255), tex.GetPixels32()[5]);
            // A pixel that was never set reads back as transparent black.
            Assert.Equal(new Color32(0, 0, 0, 0), tex.GetPixels32()[0]);
        }
    }
}
