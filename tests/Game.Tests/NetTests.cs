/*
 * Drives the game's networking from Lua against servers inside the test process. Online boots the
 * game, points the first configured server at a local game server, and registers a message schema,
 * a module and a deep-compare helper in Lua. Each test then sends from Lua and waits with Until,
 * which keeps stepping frames so that replies get handled. Round trips, pushes, offline queueing,
 * tag switches, lost connections, merged sends and default-field encoding are checked against that
 * server or against raw TcpListeners that stay silent or hang up. The collect and log tests
 * instead run a collector on a free port and poll the batches or lines it received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    public class NetTests
    {
        /// <summary>Runs frames, sleeping between them, until cond holds or ms have passed.</summary>
        static bool Until(Func<bool> cond, int ms = 5000)
        {
            // The deadline is taken once from TickCount64. Each pass tests cond first, so a
            // condition that already holds returns at once without running a frame. A false one
            // runs one frame and sleeps 5 ms per pass, and gives up only once the deadline has
            // passed; the 300 ms check further down relies on that false result.
            for (var end = Environment.TickCount64 + ms; !cond(); Thread.Sleep(5))
            {
                if (Environment.TickCount64 > end) return false;
                TestGame.Frames(1);
            }
            return true;
        }

        /// <summary>
        /// Runs the expression as a Lua return and compares its first result with boxed true, so
        /// nil, numbers and every other non-boolean value count as false instead of throwing.
        /// </summary>
        static bool LuaTrue(string expr) => true.Equals(TestGame.Lua("return " + expr)[0]);

        /// <summary>Boots the game; Lua defines the schema (ids 6100, 6101 as Item, All) and module 3 on the game server stand-in.</summary>
        static Servers.GameServer Online()
        {
            TestGame.Boot();
            // Port 0 lets the server take a free port, which is then read back into the first
            // server entry so that the game connects to it.
            var server = new Servers.GameServer(0);
            ServerData.Config.servers[0].port = server.Port;
            // Fields are registered as message id, name, field number, then default. The field
            // numbers 1 to 8 of 6101 are the ones the tag bytes in DefaultsAreLeftOutAndReadBack
            // carry. same compares tables deeply in both directions, so a key missing on either
            // side fails.
            TestGame.Lua(@"L = CS.LuaCall
                L.AddMessage(6100, 'item', 1)
                L.AddMessageSyintField(6100, 'id', 1, 0)
                L.AddMessageStringField(6100, 'name', 2, '')
                L.AddMessage(6101, 'all', 1)
                L.AddMessageIntField(6101, 'i', 1, 5)
                L.AddMessageLongField(6101, 'l', 2, 0)
                L.AddMessageSyintField(6101, 's', 3, 0)
                L.AddMessageStringField(6101, 'str', 4, 'x')
                L.AddMessageObjectField(6101, 'obj', 5, 6100)
                L.AddMessageListField(6101, 'list', 6, 6100)
                L.AddMessageIntArrayField(6101, 'ia', 7)
                L.AddMessageStringArrayField(6101, 'sa', 8)
                L.AddActionAlias(0, 6101, 'allPush')
                L.AddModuleType(3, 'game')
                function same(a, b)
                    if type(a) ~= 'table' or type(b) ~= 'table' then return a == b end
                    for k, v in pairs(a) do if not same(v, b[k]) then return false end end
                    for k in pairs(b) do if a[k] == nil then return false end end
                    return true
                end");
            return server;
        }

        [Fact]
        public void RequestsGoOverTcpAndRepliesReachLua()
        {
            using (var server = Online())
            {
                // The values go past small cases: a negative int, 1 << 40 beyond 32 bits, a
                // negative sint, a non-ASCII string, a nested object, a list of objects, and
                // arrays holding a negative number, 100000 and an empty string. The reply must
                // equal sent field for field.
                TestGame.Lua(@"sent = { i = -7, l = 1 << 40, s = -300, str = 'héllo', obj = { id = 9, name = 'nine' },
                        list = { { id = 1, name = 'a' }, { id = 2, name = 'b' } }, ia = { 1, -2, 100000 }, sa = { 'x', '' } }
                    L.sendMessage(3, 6101, sent, function(r) reply = r end)
                    CSHandlers.allPush = function(d) pushed = d end
                    L.sendMessage(3, 6101, { ver = 1, i = 8 })");
                Assert.True(Until(() => LuaTrue("reply ~= nil and pushed ~= nil")));
                Assert.True(LuaTrue("same(reply, sent)"));
                // pushed comes from the request sent without a callback. i keeps the sent 8, str
                // falls back to its registered default 'x', and funName carries the alias set by
                // AddActionAlias.
                Assert.True(LuaTrue("pushed.i == 8 and pushed.str == 'x' and pushed.funName == 'allPush'"));
                // Registering 6100 a second time must be refused with a duplicate-id line in the
                // log, leaving the existing schema in place.
                TestGame.Lua("L.AddMessage(6100, 'item', 1)");
                Assert.Contains("消息体[item] 标识 6100 已存在", TestGame.Log);

                // NetTest must report 1 for the live server's port and 0 for a port that FreePort
                // has already released, with each result landing in its own global.
                TestGame.Lua("L.NetTest('127.0.0.1', " + server.Port + ", function(r) open = r end)" +
                    " L.NetTest('127.0.0.1', " + FreePort() + ", function(r) closed = r end)");
                Assert.True(Until(() => LuaTrue("open ~= nil and closed ~= nil")));
                Assert.True(LuaTrue("open == 1 and closed == 0"));

                // Sent while offline, the request waits for Online.
                TestGame.Lua("L.Offline() L.sendMessage(3, 6100, { id = 5 }, function(r) again = r.id end)");
                Assert.False(Until(() => LuaTrue("again ~= nil"), 300));
                TestGame.Lua("L.Online()");
                Assert.True(Until(() => LuaTrue("again == 5")));

                // A request left waiting on tag 1 (a listener that never answers) when the tag switches to 2 (the
                // stand-in): its callback goes with the old connection, so the reply from the new one reaches its own.
                var mute = new TcpListener(IPAddress.Loopback, 0);
                mute.Start();
                // The first server entry now points at a listener that accepts connections but
                // never answers, while the added tag-2 entry keeps the real server.
                ServerData.Config.servers[0].port = ((IPEndPoint)mute.LocalEndpoint).Port;
                ServerData.Config.servers.Add(new ServerData { name = "game", tag = 2, ip = "127.0.0.1", port = server.Port });
                TestGame.Lua("L.SyncModuleTag('game', 1) L.Offline() L.Online() L.sendMessage(3, 6100, { id = 8 }, function(r) first = r end)");
                using (var c = mute.AcceptTcpClient())
                {
                    // Reading one frame proves that the id 8 request reached the silent listener
                    // before the tag switches.
                    IoBuffer.ReadFrame(c.GetStream(), out _, out _, out _);
                    TestGame.Lua("L.SyncModuleTag('game', 2) L.sendMessage(3, 6100, { id = 9 }, function(r) second = r.id end)");
                    // first stays nil because that request's callback went with the tag-1
                    // connection.
                    Assert.True(Until(() => LuaTrue("second == 9 and first == nil")));
                }
                // Removing the tag-2 entry leaves entry 0 on the silent listener for the next
                // part.
                ServerData.Config.servers.RemoveAt(1);

                // A request lost with its connection (a listener that reads it and hangs up): its callback goes,
                // so the reply to the next request of that action, after the reconnect, reaches its own.
                TestGame.Lua("L.SyncModuleTag('game', 1) L.Offline() L.Online() L.sendMessage(3, 6100, { id = 6 }, function(r) lost = r end)");
                // The first connection reads the id 6 request and closes at once, which drops it.
                using (var c = mute.AcceptTcpClient()) IoBuffer.ReadFrame(c.GetStream(), out _, out _, out _);
                using (var c = mute.AcceptTcpClient())
                {
                    // One frame lets the game finish reconnecting to this second accepted
                    // connection before id 7 is sent.
                    TestGame.Frames(1);
                    TestGame.Lua("L.sendMessage(3, 6100, { id = 7 }, function(r) after = r.id end)");
                    var frame = new byte[64];
                    // A single Read of up to 64 bytes takes the id 7 request and writes the same
                    // bytes back. The test expects that echo to be taken as the reply, which gives
                    // after == 7.
                    c.GetStream().Write(frame, 0, c.GetStream().Read(frame));
                    Assert.True(Until(() => LuaTrue("after == 7 and lost == nil")));
                }
                mute.Stop();
                // Logout ends the session before the using block disposes the server.
                NotifyCenter.Instance.Logout();
            }
        }

        [Fact]
        public void LazyActionsLeaveInOneMergeFrame()
        {
            using (var server = Online())
            {
                // Action 6100 is marked for merged sending, so the three requests sent in one
                // chunk go out together. The server records one merge of 3, and the replies still
                // reach their callbacks in send order.
                TestGame.Lua(@"L.SetMergePackectTime(500) L.AddMergeSendAction(6100)
                    got = {} for k = 1, 3 do L.sendMessage(3, 6100, { id = k }, function(r) got[#got + 1] = r.id end) end");
                Assert.True(Until(() => LuaTrue("#got == 3")));
                Assert.True(LuaTrue("got[1] == 1 and got[2] == 2 and got[3] == 3"));
                Assert.Equal(new[] { 3 }, server.Merges);
                NotifyCenter.Instance.Logout();
            }
        }

        [Fact]
        public void DefaultsAreLeftOutAndReadBack()
        {
            using (Online())
            {
                // Every value here equals its registered default (i 5, str 'x', s 0, l 0), so none
                // of them is written.
                var m = new DefMessage { msgId = 6101, version = 1, values = { { "i", 5 }, { "str", "x" }, { "s", 0 }, { "l", 0L } } };
                // Each tag byte is the field number shifted left 3, OR a low code; for obj that is
                // 5 << 3 | 4 = 44. Four zero bytes follow each container.
                var body = new IoBuffer().WriteMessage(m);
                // Only the containers are written: obj (empty body), list, ia and sa (no items).
                Assert.Equal(new byte[] { 5 << 3 | 4, 0, 0, 0, 0, 6 << 3 | 5, 0, 0, 0, 0, 7 << 3 | 7, 0, 0, 0, 0, 8 << 3 | 0, 0, 0, 0, 0 }, body.ReadBytes(body.Remaining));
                // A list held as its items' own message type is written too.
                var item = new DefMessage { msgId = 6100, version = 1, values = { { "id", 3 } } };
                var list = new IoBuffer().WriteMessage(new DefMessage { msgId = 6101, version = 1, values = { { "list", new List<DefMessage> { item } } } });
                // ReadMessage takes the message id and a byte count. The list comes back as
                // List<Message>, although it was written as List<DefMessage>.
                var read = (List<Message>)((DefMessage)list.ReadMessage(6101, list.Remaining)).values["list"];
                Assert.Equal(3, ((DefMessage)Assert.Single(read)).values["id"]);
                TestGame.Lua("L.sendMessage(3, 6101, { i = 5, str = 'x', s = 0, l = 0 }, function(r) back = r end)");
                Assert.True(Until(() => LuaTrue("back ~= nil")));
                // The reply holds every field. Omitted scalars come back as their defaults, obj as
                // an item with id 0 and name '', and the list and arrays as empty tables.
                Assert.True(LuaTrue("same(back, { i = 5, l = 0, s = 0, str = 'x', obj = { id = 0, name = '' }, list = {}, ia = {}, sa = {} })"));
                NotifyCenter.Instance.Logout();
            }
        }

        /// <summary>
        /// Binding port 0 lets the OS choose a port. Stopping the listener before returning leaves
        /// a port that nothing listens on at that moment.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void CollectCallsArriveAsOneSignedBatch()
        {
            int port = FreePort();
            using (var collector = new Servers.Collector(port, "secret"))
            {
                TestGame.Boot();
                TestGame.Lua("CS.LuaCall.CollectInit('app', 'secret', 'http://127.0.0.1:" + port + "/')");
                // The send thread's first pass (nothing queued) is over: both records go in its next one.
                Thread.Sleep(300);
                // The first call fills every argument, with 1000000000000000 past the 32-bit
                // range. The second call passes only type, tag and player.
                TestGame.Lua(@"CS.LuaCall.Collect('shop', 'buy', 7, 3, 'sword', 0, '', 1000000000000000, 'e')
                    CS.LuaCall.Collect('shop', 'open', 7)");
                // Polls up to 100 times at 100 ms each, about 10 seconds, for the first batch.
                for (int i = 0; i < 100 && collector.Batches.IsEmpty; i++) Thread.Sleep(100);
                CollectMgr.Instance.Dispose();
                // The collector keeps only batches whose signature checks out.
                Assert.True(collector.Batches.TryDequeue(out var batch));
                Assert.Equal("app", (string)batch["i"]);
                Assert.Equal("collect", (string)batch["a"]);
                var flows = batch["d"]["flows"].AsArray();
                Assert.Equal(2, flows.Count);
                // time is dropped before comparing because it varies. Each value is cloned with
                // DeepClone because a JsonNode that already has a parent cannot be added to the
                // new JsonObject. Comparing JSON strings makes key order count, and the call's
                // zero and empty arguments must leave no key.
                Assert.Equal(JsonNode.Parse("{\"playerId\":7,\"type\":\"shop\",\"tag\":\"buy\",\"sval\":\"sword\",\"ext\":\"e\",\"ival\":3,\"lval\":1000000000000000}").ToJsonString(),
                    new JsonObject(flows[0].AsObject().Where(p => p.Key != "time").Select(p => KeyValuePair.Create(p.Key, p.Value?.DeepClone()))).ToJsonString());
                // time is a 17-character string, and the short record carries only these four
                // keys, in this order.
                Assert.Equal(17, ((string)flows[1]["time"]).Length);
                Assert.Equal(new[] { "playerId", "type", "tag", "time" }, flows[1].AsObject().Select(p => p.Key));
            }
        }

        [Fact]
        public void LogLinesGoToTheMonitorUnderTheClientName()
        {
            int port = FreePort();
            TestGame.Boot();
            using (var monitor = new Servers.Collector(port, null))
            {
                // Before any monitor is configured, Msg reports false.
                Assert.False(LogSender.Instance.Msg("Info", "system", "to the console"));
                // The test relies on Instance building a new sender after Dispose, one that reads
                // the address set just below. Clearing the setting afterwards must not stop that
                // sender.
                LogSender.Instance.Dispose();
                ServerData.Config.logMonitor = "http://127.0.0.1:" + port + "/log";
                var sender = LogSender.Instance;
                ServerData.Config.logMonitor = "";
                sender.logClientName("tester");
                Assert.True(sender.Msg("Error", "net", "lost"));
                // A line from Lua's Error is sent under category system, and its braces must reach
                // the monitor as written.
                TestGame.Lua("CS.LuaCall.Error('err line {brace}')");
                // Waits up to 50 times 100 ms for both lines to arrive.
                for (int i = 0; i < 50 && monitor.Lines.Count < 2; i++) Thread.Sleep(100);
                sender.Dispose();
                Assert.Contains("[tester] Error net: lost", monitor.Lines);
                Assert.Contains("[tester] Error system: err line {brace}", monitor.Lines);
            }
        }
    }
}
