/*
 * Checks the game's start-up from two sides. In-process boots must log the search path, the asset
 * map and appInit. Full runs of the built game as a child process must print the lines that lead
 * to MainScene and the wave, in order. The loader test adds a temporary search path for a module
 * and calls into Lua through Call2Lua. The PACK tests build throwaway projects whose res.txt and
 * script.zip decide whether scripts are released again, reused, or retried when the archive is
 * absent.
 */
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void DebugStartReachesMainSceneAndTheWave()
        {
            TestGame.Boot();
            Assert.Contains("search path:" + TestGame.Root + "/Assets/Modular/", TestGame.Log);
            Assert.Contains("abMap.json load successfully", TestGame.Log);
            Assert.Contains("main.lua appInit", TestGame.Log);
            Assert.True(GameObject.Find("LuaSvrProxy"));

            // The program goes on to MainScene behind the loading layer, and the hero fights the wave.
            var lines = TestGame.RunProgram(TestGame.Root, 1800).Split('\n').Select(l => l.Trim()).ToList();
            // Each milestone is matched against a whole trimmed line, and a milestone that is not
            // found gives -1.
            int[] at = new[] { "main.lua appInit", "MainScene", "loading 100", "hero MainCharacter001", "requestMonster", "monsterDie\t1" }.Select(l => lines.IndexOf(l)).ToArray();
            // The first milestone must be found and each later index must exceed the one before,
            // so a missing or early line fails, and the failure message dumps the output.
            Assert.True(at[0] >= 0 && at.Zip(at.Skip(1), (a, b) => a < b).All(x => x), string.Join("\n", lines));
        }

        [Fact]
        public void LoaderMapsModulesAndCall2LuaReachesCSCallLuaFun()
        {
            TestGame.Boot();
            // Paths here are built by concatenation, so dir keeps a trailing slash;
            // require('t.sub') is expected to find t/sub.lua under it.
            string dir = Directory.CreateTempSubdirectory().FullName + "/";
            Directory.CreateDirectory(dir + "t");
            File.WriteAllText(dir + "t/sub.lua", "return { v = 'sub loaded' }");
            GameMgr.Instance.SearchPaths.Add(dir);
            try
            {
                object[] r;
                // A script that is open elsewhere still loads.
                using (File.OpenRead(dir + "t/sub.lua"))
                    r = TestGame.Lua("return require('t.sub').v, pcall(require, 'no.such')");
                Assert.Equal("sub loaded", r[0]);
                Assert.Contains("加载lua文件错误:no.such", TestGame.Log);

                TestGame.Lua("CSHandlers.ping = function(d) got = d.funName .. d.x end");
                var data = TestGame.Env.NewTable();
                data.Set("x", "!");
                // Call2Lua runs CSHandlers.ping with the table and sets funName to the handler's
                // name, which gives ping!.
                LuaMgr.Instance.Call2Lua("ping", data);
                Assert.Equal("ping!", TestGame.Env.Global.Get<string>("got"));
            }
            finally
            {
                // The temporary path is removed again so that later tests do not search it.
                GameMgr.Instance.SearchPaths.Remove(dir);
            }
        }

        /// <summary>A PACK project: res.txt and script.zip of gzip'd scripts under their hashed names.</summary>
        static string PackProject(string mainLua)
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(dir + "/Assets/StreamingAssets");
            File.Copy(TestGame.Root + "/Assets/Scenes.json", dir + "/Assets/Scenes.json");
            File.WriteAllText(dir + "/Assets/StreamingAssets/res.txt", "build-1");
            using (var zip = ZipFile.Open(dir + "/Assets/StreamingAssets/script.zip", ZipArchiveMode.Create))
            using (var s = zip.CreateEntry(HashedName("main.lua")).Open())
            {
                // Each script is compressed by ZipUtil before it goes into the archive under its
                // hashed name.
                byte[] gz = ZipUtil.zip(mainLua);
                s.Write(gz, 0, gz.Length);
            }
            return dir;
        }

        static string HashedName(string file)
        {
            // The name is the MD5 of its UTF-8 bytes in lower-case hex, stored under a folder
            // named by its first two characters, with .luac added.
            string md5 = System.Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(file)));
            return md5.Substring(0, 2) + "/" + md5 + ".luac";
        }

        [Fact]
        public void PackReleasesScriptsOnceAndStartsFromThem()
        {
            // The unzip runs on a worker thread while frames go on: each run quits from appInit.
            const string quit = " CS.UnityEngine.Application.Quit() end";
            string dir = PackProject("function appInit() print('packed main')" + quit);
            string released = dir + "/Library/Persistent/script/" + HashedName("main.lua");

            // The frame count only bounds the run; appInit quits long before it is reached.
            Assert.Contains("packed main", TestGame.RunProgram(dir, 20000000));
            Assert.True(File.Exists(released));

            // Same res.txt: the released copy is used as it is.
            File.WriteAllBytes(released, ZipUtil.zip("function appInit() print('released copy')" + quit));
            Assert.Contains("released copy", TestGame.RunProgram(dir, 20000000));

            // A new res.txt releases the scripts again.
            File.WriteAllText(dir + "/Assets/StreamingAssets/res.txt", "build-2");
            Assert.Contains("packed main", TestGame.RunProgram(dir, 20000000));
        }

        [Fact]
        public void PackWithoutScriptZipRetries()
        {
            string dir = PackProject("");
            // With script.zip gone, the release cannot finish.
            File.Delete(dir + "/Assets/StreamingAssets/script.zip");
            TestGame.Boot();
            // The boot above ran in DEBUG mode from the root. Switching the working directory and
            // the mode after a reset starts the PACK path in the throwaway project.
            Directory.SetCurrentDirectory(dir);
            Engine.Reset();
            GameMgr.ClientRunMode = ClientRunMode.PACK;
            try
            {
                int before = GameMgr.Instance.releaseScriptCount;
                Engine.LoadSceneNow("UpgradeScene");
                TestGame.Frames(200);
                Assert.Contains("releaseScript,finishedStatus:3", TestGame.Log);
                Assert.Contains("解压解压异常，正在重试中，请稍候。。。", TestGame.Log);
                // Within 200 frames the release must have been tried at least twice more, and Lua
                // must never have started.
                Assert.True(GameMgr.Instance.releaseScriptCount >= before + 2);
                Assert.False(GameObject.Find("LuaSvrProxy"));
                Assert.Equal("", PlayerPrefs.GetString("resTicks", "unset"));
            }
            finally
            {
                // Resets the engine, restores DEBUG mode and returns to the root directory for the
                // next test, even when an assertion fails.
                Engine.Reset();
                GameMgr.ClientRunMode = ClientRunMode.DEBUG;
                Directory.SetCurrentDirectory(TestGame.Root);
            }
        }
    }
}
