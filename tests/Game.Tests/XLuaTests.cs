using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using XLua;
using XLua.CSObjectWrap;
using Xunit;

namespace Game.Tests
{
    [CollectionDefinition("Lua", DisableParallelization = true)]
    public class LuaCollection { }

    public class Ticker
    {
        public event Action<int> Ticked;
        public void Tick(int n) => Ticked?.Invoke(n);
    }

    [Collection("Lua")]
    public class XLuaTests : IDisposable
    {
        readonly LuaEnv env = new LuaEnv();

        public void Dispose() => env.Dispose();

        static string Md5(string s) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));

        [Fact]
        public void Md5UtilThroughItsWrapper()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "file body");
            try
            {
                env.Global.Set("path", path);
                object[] r = env.DoString(@"local M = CS.Md5Util
                    return M.GetFromString('abc'), M.GetFromBytes('abcdef'), M.GetFromBytes('abcdef', 2),
                        M.GetFromBytes('abcdef', 1, 3), M.GetMD5HashFromFile(path), M() ~= nil");
                Assert.Equal(new object[] { Md5("abc"), Md5("abcdef"), Md5("ab"), Md5("bcd"), Md5("file body"), true }, r);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ErrorsCrossBothWays()
        {
            object[] r = env.DoString(@"local ok1, e1 = pcall(CS.Md5Util.GetFromBytes, 'a', 'b')
                local ok2, e2 = pcall(CS.System.Int32.Parse, 'x')
                return ok1, e1, ok2, e2");
            Assert.Equal(false, r[0]);
            Assert.Equal("invalid arguments to Md5Util.GetFromBytes!", r[1]);
            Assert.Equal(false, r[2]);
            Assert.Contains("FormatException", (string)r[3]);
            var e = Assert.Throws<LuaException>(() => env.DoString("error('boom')"));
            Assert.Contains("boom", e.Message);
            Assert.Equal(0, (int)env.DoString("return 0")[0]);
        }

        [Fact]
        public void TableThroughLuaScriptItfBridge()
        {
            env.DoString(@"t = { start = function(self, p) self.got = p.v end,
                onAnimEvent = function(self, s) self.anim = s end }");
            var itf = env.Global.Get<LuaScriptItf>("t");
            Assert.IsType<LuaScriptItfBridge>(itf);
            LuaTable p = env.NewTable();
            p.Set("v", 7);
            itf.start(p);
            itf.onAnimEvent("hit");
            var t = env.Global.Get<LuaTable>("t");
            Assert.Equal(7, t.Get<int>("got"));
            Assert.Equal("hit", t.Get<string>("anim"));
            Assert.Throws<LuaException>(() => itf.update());
        }

        [Fact]
        public void TableThroughRuntimeInterfaceProxy()
        {
            env.DoString(@"l = { OnRewardVideoLoadError = function(self, id, code, msg) self.last = id .. code .. msg end }");
            var listener = env.Global.Get<ZalriRia.ICustomRewardVideoAdListener>("l");
            listener.OnRewardVideoLoadError("ad", 3, "x");
            Assert.Equal("ad3x", env.Global.Get<LuaTable>("l").Get<string>("last"));
        }

        [Fact]
        public void ReflectionReachesTypesAndMembers()
        {
            object[] r = env.DoString(@"local sb = CS.System.Text.StringBuilder('a')
                sb:Append('b'):Append(1)
                local d = CS.System.DateTime(2024, 1, 5)
                return sb:ToString(), sb.Length, CS.System.Math.Max(2, 7.5), CS.System.Math.Max(2, 7),
                    d.DayOfWeek == CS.System.DayOfWeek.Friday, CS.System.Int32.MaxValue,
                    CS.System.Environment.SpecialFolder.Desktop, CS.System.DayOfWeek.Monday, CS.No.Such.Type");
            Assert.Equal(new object[] { "ab1", 3, 7.5, 7, true, int.MaxValue, Environment.SpecialFolder.Desktop, DayOfWeek.Monday }, r[..8]);
            Assert.IsType<LuaTable>(r[8]);
        }

        [Fact]
        public void LuaFunctionsAsDelegatesAndEvents()
        {
            env.DoString(@"function add(a, b) return a + b end
                sum = 0
                function onTick(n) sum = sum + n end
                function hook(ticker) ticker:Ticked('+', onTick) ticker:Tick(2) ticker:Ticked('-', onTick) ticker:Tick(5) end");
            Assert.Equal(5, env.Global.Get<Func<int, int, int>>("add")(2, 3));
            env.Global.Get<Action<Ticker>>("hook")(new Ticker());
            Assert.Equal(2, env.Global.Get<int>("sum"));
            Assert.Equal(new object[] { 9 }, env.Global.Get<LuaFunction>("add").Call(4, 5));
        }
    }
}
