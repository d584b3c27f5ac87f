// Stand-in for the Unity player (the host program): loads the first scene of the scene list and runs
// frames until Application.Quit(), or for --frames N frames when given.
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // --server game|collect starts a stand-in server instead of the game (see the README).
            if (args.Length > 1 && args[0] == "--server") return args[1] == "game" ? Servers.GameServer.Run(args) : Servers.Collector.Run(args);
            int frames = -1;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
            Engine.LoadSceneNow(Engine.Scenes[0].name);
            for (int n = 0; !Engine.s_quit && (frames < 0 || n < frames); n++) Engine.Step();
            Engine.Shutdown();
            Console.Out.Flush();
            // The player's process ends here, whatever threads the game left running.
            Environment.Exit(0);
            return 0;
        }
    }
}
