/*
 * Calls Md5Util from Lua through its wrapper and compares each result with a local MD5 of the
 * expected UTF-8 text, written in lowercase hex. A wrapper call with wrong argument types reaches
 * pcall as false plus a message.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Game.Tests
{
    /// <summary>Lua reaching C# through the generated wrappers, in the game's Lua (LuaMgr).</summary>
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
            // GetFromBytes with one number hashes that many leading bytes ('ab'); with two it
            // takes an offset and a count, so 1 and 3 give 'bcd'. M() checks that the constructor
            // can be called.
            object[] r = TestGame.Lua(@"local M = CS.Md5Util
                return M.GetFromString('abc'), M.GetFromBytes('abcdef'), M.GetFromBytes('abcdef', 2),
                    M.GetFromBytes('abcdef', 1, 3), M.GetMD5HashFromFile(path), M() ~= nil");
            Assert.Equal(new object[] { Md5("abc"), Md5("abcdef"), Md5("ab"), Md5("bcd"), Md5("file body"), true }, r);
        }

        [Fact]
        public void WrapperErrorsReachPcall()
        {
            TestGame.Boot();
            object[] r = TestGame.Lua("return pcall(CS.Md5Util.GetFromBytes, 'a', 'b')");
            Assert.Equal(new object[] { false, "invalid arguments to Md5Util.GetFromBytes!" }, r);
        }
    }
}
