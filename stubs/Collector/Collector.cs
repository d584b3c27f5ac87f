// Stand-in for the analytics collector CollectMgr posts to (checks each batch's signature when given the app secret) and for the log monitor LogSender posts to (path /log).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text.Json.Nodes;
using System.Threading;

namespace Servers
{
    public class Collector : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string secret;
        public readonly ConcurrentQueue<JsonNode> Batches = new ConcurrentQueue<JsonNode>();
        public readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();

        public Collector(int port, string secret)
        {
            this.secret = secret;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    var ctx = listener.GetContext();
                    string answer = null;
                    try
                    {
                        var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                        answer = ctx.Request.Url.AbsolutePath == "/log" ? Log(body) : Collect(body);
                    }
                    catch (Exception e) { Console.WriteLine("collector: " + e.Message); }
                    ctx.Response.StatusCode = answer == null ? 400 : 200;
                    using (var w = new StreamWriter(ctx.Response.OutputStream)) w.Write(answer ?? "refused");
                }
            }
            catch (Exception) { }
        }

        /// <summary>A batch "data=&lt;json&gt;" whose "s" is the CRC-32 of the json, "s" being 15 zeros, plus the secret.</summary>
        private string Collect(string body)
        {
            var json = body.StartsWith("data=") ? body.Substring(5) : body;
            var node = JsonNode.Parse(json);
            var s = (string)node["s"];
            var unsigned = json.Replace("\"s\":\"" + s + "\"", "\"s\":\"000000000000000\"");
            if (secret != null && CrcUtil.Crc32(unsigned + secret).ToString() != s) return null;
            Batches.Enqueue(node);
            Console.WriteLine("collector: " + node["d"]["flows"].AsArray().Count + " records from " + node["i"]);
            return "{\"code\":0}";
        }

        private string Log(string body)
        {
            var node = JsonNode.Parse(body);
            foreach (var line in node["lines"].AsArray())
            {
                var text = "[" + node["client"] + "] " + line["level"] + " " + line["tag"] + ": " + line["text"];
                Lines.Enqueue(text);
                Console.WriteLine(text);
            }
            return "ok";
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>--server collect [--port N] [--secret S]: serves until killed (port 7002 by default).</summary>
        public static int Run(string[] args)
        {
            int i = Array.IndexOf(args, "--port"), j = Array.IndexOf(args, "--secret");
            int port = i >= 0 ? int.Parse(args[i + 1]) : 7002;
            new Collector(port, j >= 0 ? args[j + 1] : null);
            Console.WriteLine("collector on http://127.0.0.1:" + port + "/ (log monitor: /log)");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
