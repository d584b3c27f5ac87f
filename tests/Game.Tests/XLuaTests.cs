using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using XLua;
using XLua.CSObjectWrap;
using Xunit;

namespace Game.Tests
{
    /// <summary>Lua reaching C# through the generated wrappers and bridges, in the game's Lua (LuaMgr).</summary>
    public class XLuaTests
    {
        static string Md5(string s) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));

        [Fact]
        public void Md5UtilThroughItsWrapper()
        {
            TestGame.Boot();
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "file body");
            TestGame.Env.Global.Set("path", path);
            object[] r = TestGame.Lua(@"local M = CS.Md5Util
                return M.GetFromString('abc'), M.GetFromBytes('abcdef'), M.GetFromBytes('abcdef', 2),
                    M.GetFromBytes('abcdef', 1, 3), M.GetMD5HashFromFile(path), M() ~= nil");
            Assert.Equal(new object[] { Md5("abc"), Md5("abcdef"), Md5("ab"), Md5("bcd"), Md5("file body"), true }, r);
        }

        [Fact]
        public void WrapperErrorsReachPcallAndLuaErrorsReachCSharp()
        {
            TestGame.Boot();
            object[] r = TestGame.Lua("return pcall(CS.Md5Util.GetFromBytes, 'a', 'b')");
            Assert.Equal(new object[] { false, "invalid arguments to Md5Util.GetFromBytes!" }, r);
            Assert.Contains("boom", Assert.Throws<LuaException>(() => TestGame.Lua("error('boom')")).Message);
            Assert.Equal(0, (int)TestGame.Lua("return 0")[0]);
        }

        [Fact]
        public void TableThroughLuaScriptItfBridge()
        {
            TestGame.Boot();
            TestGame.Lua(@"t = { start = function(self, p) self.got = p.v end,
                onAnimEvent = function(self, s) self.anim = s end }");
            var itf = TestGame.Env.Global.Get<LuaScriptItf>("t");
            Assert.IsType<LuaScriptItfBridge>(itf);
            LuaTable p = TestGame.Env.NewTable();
            p.Set("v", 7);
            itf.start(p);
            itf.onAnimEvent("hit");
            var t = TestGame.Env.Global.Get<LuaTable>("t");
            Assert.Equal(7, t.Get<int>("got"));
            Assert.Equal("hit", t.Get<string>("anim"));
            Assert.Throws<LuaException>(() => itf.update());
        }

        [Fact]
        public void TableThroughRuntimeInterfaceProxy()
        {
            TestGame.Boot();
            TestGame.Lua("l = { OnRewardVideoLoadError = function(self, id, code, msg) self.last = id .. code .. msg end }");
            var listener = TestGame.Env.Global.Get<ZalriRia.ICustomRewardVideoAdListener>("l");
            listener.OnRewardVideoLoadError("ad", 3, "x");
            Assert.Equal("ad3x", TestGame.Env.Global.Get<LuaTable>("l").Get<string>("last"));
        }
    }
}
