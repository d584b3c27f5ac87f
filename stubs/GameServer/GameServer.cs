// Stand-in for the game's server (the message protocol over TCP, frames as IoBuffer lays them out): answers each frame with its echo (heartbeats too) and answers the frames inside a merge frame one by one.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
    public class GameServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        public readonly int Port;
        /// <summary>How many frames each merge frame received held.</summary>
        public readonly ConcurrentQueue<int> Merges = new ConcurrentQueue<int>();

        public GameServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var c = listener.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void Serve(TcpClient c)
        {
            try
            {
                var s = c.GetStream();
                byte module; short action; IoBuffer body;
                while (IoBuffer.ReadFrame(s, out module, out action, out body)) Answer(s, module, action, body);
            }
            catch (Exception) { }
            lock (clients) clients.Remove(c);
            c.Dispose();
        }

        private void Answer(Stream s, byte module, short action, IoBuffer body)
        {
            var bytes = body.ReadBytes(body.Remaining);
            if (module == NetConstants.SYS_MODULE && action == NetConstants.MERGE_ACTION)
            {
                var inner = new MemoryStream(bytes);
                int n = 0;
                IoBuffer b;
                for (; IoBuffer.ReadFrame(inner, out module, out action, out b); n++) Answer(s, module, action, b);
                Merges.Enqueue(n);
                Console.WriteLine("game server: merge frame of " + n);
                return;
            }
            var frame = IoBuffer.Frame(module, action, new IoBuffer(bytes));
            lock (s) s.Write(frame);
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients) clients.ForEach(c => c.Dispose());
        }

        /// <summary>--server game [--port N]: serves until killed, by default on the port of the setting's first server.</summary>
        public static int Run(string[] args)
        {
            int i = Array.IndexOf(args, "--port");
            int port = i >= 0 ? int.Parse(args[i + 1]) : ServerData.Config.servers[0].port;
            new GameServer(port);
            Console.WriteLine("game server on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
