using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using XLua;

// The engine and the game's singletons are process-wide: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Boots the real game in this process from the repository root (DEBUG mode), as the player
    /// does: a fresh engine, the boot scene, frames until Lua's appInit has run. The game is held
    /// there (its schedulers stop before the turn to MainScene), so each test goes on from there;
    /// StartTests runs the whole start as the program.
    /// </summary>
    public static class TestGame
    {
        static readonly StringWriter s_log = new StringWriter();
        static readonly TextWriter s_console = Console.Out;

        public static string Root
        {
            get
            {
                var dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        /// <summary>What the game logged since Boot.</summary>
        public static string Log { get { lock (s_log) return s_log.ToString(); } }

        public static LuaEnv Env { get { return LuaMgr.Instance.Env; } }

        public static void Boot()
        {
            Directory.SetCurrentDirectory(Root);
            Engine.Reset();
            lock (s_log) s_log.GetStringBuilder().Clear();
            Console.SetOut(TextWriter.Synchronized(s_log));
            AbMapFilesMgr.abMapLoaded = false;
            Engine.LoadSceneNow("UpgradeScene");
            if (!RunUntil(() => Log.Contains("app init end")))
                throw new Exception("the game did not start:\n" + Log);
            LuaCall.SchedulerStopAll();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Engine.Step();
        }

        /// <summary>Runs frames until cond holds (true) or maxFrames have run (false).</summary>
        public static bool RunUntil(Func<bool> cond, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (cond()) return true;
                Engine.Step();
                if (i % 60 == 59) System.Threading.Thread.Sleep(1);
            }
            return cond();
        }

        public static object[] Lua(string chunk) { return Env.DoString(chunk); }

        /// <summary>Runs the built game (Game.dll) in a child process from projectDir; returns what it printed.</summary>
        public static string RunProgram(string projectDir, int frames)
        {
            var psi = new ProcessStartInfo("dotnet", "\"" + typeof(GameMgr).Assembly.Location + "\" --frames " + frames)
            {
                WorkingDirectory = projectDir,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            using (var p = Process.Start(psi))
            {
                // Both pipes drain at once, so a full one cannot stall the child.
                var error = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd() + error.Result;
                p.WaitForExit();
                return output;
            }
        }
    }
}
