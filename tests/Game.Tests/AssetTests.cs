/*
 * Tests asset bundle loading through BundleMgr, pack-mode bundle names, scene changes behind the
 * loading layer, and logout or restart, mostly by running Lua chunks in the booted game. Each test
 * calls Boot first. Boot clears loaded bundles, puts the test data folder on GameMgr's search
 * paths and maps the test assets to two bundles. After starting asynchronous work, a test advances
 * frames with TestGame.RunUntil or Frames until a Lua global or the active scene shows the result,
 * then checks the objects and TestGame.Log. The pack-mode test changes the global run mode and
 * search paths, and restores them in its finally block.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Type that config.asset in the test bundle loads as: the bundle test casts
    /// LoadConfigurationData's result to it and checks level and the icon sprite reference.
    /// </summary>
    public class TestConfig : ScriptableObject
    {
        public int level;
        public Sprite icon;
    }

    /// <summary>Asset bundles through BundleMgr, and scene changes behind the loading layer, from Lua.</summary>
    public class AssetTests
    {
        /// <summary>
        /// Binds the Lua global C to CS.LuaCall; the trailing space lets a chunk be appended
        /// directly.
        /// </summary>
        internal const string Strings = "C = CS.LuaCall ";
        /// <summary>
        /// Item is the test prefab's asset path; Layer is the loading layer prefab handed to
        /// Trun2NextScene.
        /// </summary>
        internal const string Item = "Assets/Test/Item.prefab", Layer = "Assets/Modular/Main/Res_Default/View/Loading/LoadingLayer.prefab";

        /// <summary>Boots the game with tests/Game.Tests/Data on the search path and its bundles in the map.</summary>
        internal static void Boot()
        {
            TestGame.Boot();
            // Unloads everything, so each test starts with no bundle loaded and has to load what
            // it uses.
            BundleMgr.Instance.UnLoadAllBundle();
            string data = TestGame.Root + "/tests/Game.Tests/Data/";
            // Boot runs once per test against the same GameMgr instance; the Contains check keeps
            // the data folder from being added again each time.
            if (!GameMgr.Instance.SearchPaths.Contains(data)) GameMgr.Instance.SearchPaths.Add(data);
            // Keys are lower-case asset paths. Six assets share test/items.ab, while old.png alone
            // lives in test/old.ab, so the tests can unload old.ab and keep items.ab loaded.
            foreach (var name in new[] { "item.prefab", "icon.png", "photo.png", "hit.mp3", "glow.mat", "config.asset" })
                AbMapFilesMgr.AbFilesMap["assets/test/" + name] = "test/items.ab";
            AbMapFilesMgr.AbFilesMap["assets/test/old.png"] = "test/old.ab";
        }

        [Fact]
        public void BundlesLoadTheirAssetsAndUnload()
        {
            Boot();
            // LoadBundles calls the first function once per bundle with its 1-based index, then
            // the second one when all are loaded.
            TestGame.Lua(Strings + @"steps = {}
                C.LoadBundles({'test/items.ab', 'test/old.ab'}, function(i) steps[#steps + 1] = i end, function() done = true end)");
            Assert.True(TestGame.RunUntil(() => TestGame.Env.Global.Get<bool>("done")));
            // Two bundles give exactly the calls 1 and 2; a nil third entry shows there was no
            // extra progress call.
            Assert.Equal(new object[] { 1, 2, null }, TestGame.Lua("return steps[1], steps[2], steps[3]"));

            var bm = BundleMgr.Instance;
            var prefab = bm.LoadPrefab(Item);
            Assert.Equal(new Vector3(1, 2, 0), prefab.transform.Find("Hand").localPosition);
            var icon = bm.LoadSprite("Test/icon.png");
            // The sprite loaded by path is the same instance the prefab's renderer references, so
            // assets loaded from one bundle share their dependencies.
            Assert.Same(icon, prefab.GetComponent<SpriteRenderer>().sprite);
            var photo = bm.LoadSprite("Test/photo.png");
            Assert.Equal(new Rect(0, 0, 5, 3), photo.rect);
            Assert.Same(bm.LoadTexture2D("Test/photo.png"), photo.texture);
            Assert.Equal(1.5f, bm.LoadAudioClip("Assets/Test/hit.mp3").length);
            Assert.NotNull(bm.LoadMaterial("Assets/Test/glow.mat"));
            var config = (TestConfig)bm.LoadConfigurationData("Assets/Test/config.asset");
            Assert.Equal(3, config.level);
            Assert.Same(icon, config.icon);

            // From Lua, LoadPrefab returns an instance named "Item", and it still points at the
            // shared sprite.
            var copy = (GameObject)TestGame.Lua($"return C.LoadPrefab('{Item}')")[0];
            Assert.Equal("Item", copy.name);
            Assert.Same(icon, copy.GetComponent<SpriteRenderer>().sprite);
            // The message logged at 180 shows that the lookup key was lower-cased before the map
            // was checked.
            Assert.Null(TestGame.Lua("return C.LoadPrefab('Assets/Test/none.prefab')")[0]);
            Assert.Contains("ab name for file assets/test/none.prefab does not exist", TestGame.Log);
            Assert.Equal(new object[] { true, false }, TestGame.Lua("local B = CS.BundleMgr.Instance return B:isExistImg('Test/icon.png'), B:isExistImg('Test/none.png')"));

            // items.ab is marked to be kept. UnloadBundle with no list then drops old.ab only:
            // old.png fails with "bundle not find" while Item still loads.
            bm.AddDotUnloadBundle("test/items.ab");
            TestGame.Lua("C.UnloadBundle()");
            Assert.Null(bm.LoadSprite("Test/old.png"));
            Assert.Contains("LoadSprite, bundle not find :test/old.ab", TestGame.Log);
            Assert.NotNull(bm.LoadPrefab(Item));
            // Naming items.ab explicitly unloads it even though it was marked.
            TestGame.Lua("C.UnloadBundle({'test/items.ab'})");
            Assert.Null(bm.LoadPrefab(Item));
            // Unity's bool conversion is false for destroyed objects, so the instance and sprite
            // loaded earlier still exist after their bundle is unloaded.
            Assert.True(copy && icon);
        }

        [Fact]
        public void PackModeLoadsBundlesUnderTheirHashedNames()
        {
            Boot();
            string dir = Directory.CreateTempSubdirectory().FullName + "/";
            Directory.CreateDirectory(dir + "resdata");
            // md5("test_old.ab"): slashes become underscores before hashing.
            File.Copy(TestGame.Root + "/tests/Game.Tests/Data/resdata/test/old.ab", dir + "resdata/" + Md5Util.GetFromString("test_old.ab") + ".abc");
            // Put first so that the hashed copy in the temp folder is found before the data
            // folder.
            GameMgr.Instance.SearchPaths.Insert(0, dir);
            // In PACK mode a bundle path is looked up as resdata/<md5>.abc rather than by its
            // plain name.
            GameMgr.ClientRunMode = ClientRunMode.PACK;
            try
            {
                // A second request while the bundle loads replaces the first one's handler.
                TestGame.Lua("CS.LuaCall.LoadBundle('test/old.ab', function() first = true end) CS.LuaCall.LoadBundle('test/old.ab', function() loaded = true end)");
                Assert.True(TestGame.RunUntil(() => TestGame.Env.Global.Get<bool>("loaded")));
                Assert.Null(TestGame.Lua("return first")[0]);
                Assert.NotNull(BundleMgr.Instance.LoadSprite("Test/old.png"));
                // The full hashed path appears in the log, showing the bundle was read from the
                // temp copy.
                Assert.Contains(dir + "resdata/" + Md5Util.GetFromString("test_old.ab") + ".abc", TestGame.Log);
            }
            finally
            {
                // Restored in finally because run mode and search paths are global and would leak
                // into later tests if an assert failed.
                GameMgr.ClientRunMode = ClientRunMode.DEBUG;
                GameMgr.Instance.SearchPaths.Remove(dir);
                BundleMgr.Instance.UnloadBundle("test/old.ab");
            }
        }

        [Fact]
        public void Trun2NextSceneShowsTheLoadingLayerAndReusesIt()
        {
            Boot();
            // Once both bundles are loaded, the completion callback changes scene: scene name,
            // scene bundle, loading layer prefab, tip text, and the bundles to unload.
            TestGame.Lua(Strings + @"C.LoadBundles({'main/res_default/view/loading.ab', 'test/old.ab'}, function() end, function()
                    C.Trun2NextScene('MainScene', 'test/scene.ab', '" + Layer + @"', 'Loading...', {'test/old.ab'}) end)");
            Assert.True(TestGame.RunUntil(() => SceneManager.GetActiveScene().name == "MainScene"));
            var layer = LoadingScene.loadingLayer;
            Assert.Equal("Loading...", layer.tipText.text);
            // old.ab was in the unload list, so its sprite no longer loads.
            Assert.Null(BundleMgr.Instance.LoadSprite("Test/old.png"));
            // The bar stops at each progress target: 30 once the scene is loaded, then what Lua sets.
            TestGame.Frames(60);
            Assert.Equal(0.3f, layer.progressBar.fillAmount);
            TestGame.Lua("C.SetLoadingProgress(60)");
            TestGame.Frames(60);
            Assert.Equal(0.6f, layer.progressBar.fillAmount);
            TestGame.Lua("C.SetLoadingProgress(100)");
            // At 100 the layer hides itself once the bar has filled to 1.
            Assert.True(TestGame.RunUntil(() => !layer.gameObject.activeSelf));
            Assert.Equal(1f, layer.progressBar.fillAmount);

            // A nil unload list is accepted. The second change shows the same layer object again,
            // with the new text, and its progress starts over at 0.3.
            TestGame.Lua("C.Trun2NextScene('MainScene', 'test/scene.ab', '" + Layer + "', 'Again', nil)");
            Assert.True(TestGame.RunUntil(() => layer.gameObject.activeInHierarchy));
            Assert.Equal("Again", layer.tipText.text);
            Assert.True(TestGame.RunUntil(() => layer.progressBar.fillAmount == 0.3f));
            Assert.Same(layer, LoadingScene.loadingLayer);
            // Only one LoadingLayer exists, so the prefab was not instantiated again.
            Assert.Single(Object.FindObjectsOfType<LoadingLayer>());
        }

        [Fact]
        public void LogoutAndRestartComeBackThroughReloadingSceneToANewLuaState()
        {
            Boot();
            // Disposed alone, the Lua state leaves its proxy behind: the next start's state takes it over.
            int ends = TestGame.Log.Split("app init end").Length;
            LuaMgr.Instance.Dispose();
            Engine.LoadSceneNow("UpgradeScene");
            Assert.True(TestGame.RunUntil(() => TestGame.Log.Split("app init end").Length > ends));
            // Stops the new state's schedulers, so it stays at appInit, as Boot leaves the first
            // state.
            LuaCall.SchedulerStopAll();
            foreach (var call in new[] { "Logout", "RestartApp" })
            {
                // Kept to check that each call ends with a different Lua environment.
                var env = TestGame.Env;
                int inits = TestGame.Log.Split("main.lua appInit").Length;
                TestGame.Lua("CS.LuaCall." + call + "()");
                var scenes = new List<string>();
                Assert.True(TestGame.RunUntil(() =>
                {
                    string s = SceneManager.GetActiveScene().name;
                    // Adds a scene name only when it changes, so each stop on the way is recorded
                    // once, in order.
                    if (scenes.Count == 0 || scenes[^1] != s) scenes.Add(s);
                    return TestGame.Log.Split("main.lua appInit").Length > inits;
                }));
                Assert.Equal(new[] { "UpgradeScene", "ReloadingScene", "UpgradeScene" }, scenes);
                Assert.NotSame(env, TestGame.Env);
                LuaCall.SchedulerStopAll(); // held at appInit again, as Boot holds it
            }
        }
    }
}
