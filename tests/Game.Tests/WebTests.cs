/*
 * Runs the game's web helpers from Lua against a loopback HTTP server and checks what their
 * callbacks, caches and files end up holding. It also covers screen capture, screen type and QR
 * code output. LocalServer takes a free port, answers requests on a background thread from its
 * Files and Codes tables and counts them. Tests therefore fill those tables before Lua makes
 * requests, and read Requests afterwards. Each wait goes through TestGame.RunUntil, whose result
 * must be true before any result is checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Game.Tests
{
    /// <summary>An HTTP server on 127.0.0.1 serving fixed bodies by path (status 200 unless Codes says); 404 for the rest.</summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        /// <summary>
        /// Bodies are keyed by absolute path, leading slash included, such as "/page.txt".
        /// </summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        /// <summary>
        /// These are status overrides that apply only to paths also in Files; a path present only
        /// here still gets 404.
        /// </summary>
        public readonly Dictionary<string, int> Codes = new Dictionary<string, int>();
        /// <summary>
        /// The server thread increments this atomically on every request, found or not.
        /// </summary>
        public int Requests;
        public readonly string Url;

        public LocalServer()
        {
            // Binding to port 0 lets the OS choose a free port. The probe is then stopped so that
            // HttpListener can take the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext blocks until a request arrives. Closing the listener in
                        // Dispose makes it throw, and the empty catch turns that into the end of
                        // the thread.
                        var c = m_listener.GetContext();
                        Interlocked.Increment(ref Requests);
                        // A missing path gets 404 with the body "none". A found path keeps the
                        // default 200 unless Codes names it, and its body is sent either way.
                        if (!Files.TryGetValue(c.Request.Url.AbsolutePath, out var body)) { c.Response.StatusCode = 404; body = Encoding.UTF8.GetBytes("none"); }
                        else if (Codes.TryGetValue(c.Request.Url.AbsolutePath, out int code)) c.Response.StatusCode = code;
                        c.Response.ContentLength64 = body.Length;
                        c.Response.OutputStream.Write(body);
                        c.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { m_listener.Close(); }
    }

    public class WebTests
    {
        /// <summary>
        /// The PNG is 3 by 5, so a decoded sprite of that size shows it came from this body.
        /// </summary>
        static readonly byte[] Png = new Texture2D(3, 5).EncodeToPNG();

        /// <summary>
        /// Builds a 16-bit PCM WAV of silence: a 44-byte header followed by samples × channels × 2
        /// zero bytes. Wav(8000, 2, 4000) has 16000 data bytes and lasts 4000 / 8000 = 0.5 s, the
        /// audio length asserted below.
        /// </summary>
        static byte[] Wav(int rate, short channels, int samples)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + samples * channels * 2); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            // These are the fmt chunk fields in order: chunk size 16, format 1 for PCM, channels,
            // sample rate, bytes per second, bytes per sample frame, and bits per sample.
            w.Write(16); w.Write((short)1); w.Write(channels); w.Write(rate); w.Write(rate * channels * 2); w.Write((short)(channels * 2)); w.Write((short)16);
            w.Write(Encoding.ASCII.GetBytes("data")); w.Write(samples * channels * 2); w.Write(new byte[samples * channels * 2]);
            return ms.ToArray();
        }

        [Fact]
        public void WebUtilRequestsFromLua()
        {
            TestGame.Boot();
            using var server = new LocalServer();
            server.Files["/page.txt"] = Encoding.UTF8.GetBytes("hello web");
            server.Files["/img.png"] = Png;
            server.Files["/bundle"] = Encoding.UTF8.GetBytes("{\"assets\":{\"a/pic.png\":{\"type\":\"Sprite\"}}}");
            server.Files["/clip.wav"] = Wav(8000, 2, 4000);
            server.Files["/made"] = Encoding.UTF8.GetBytes("made");
            // /made answers 201 with a body, so a success status other than 200 must still deliver
            // text with no error.
            server.Codes["/made"] = 201;
            // Only the temp directory exists, so RequestFile must create sub itself for the final
            // file check to pass.
            string saved = Directory.CreateTempSubdirectory().FullName + "/sub/page.txt";
            var g = TestGame.Env.Global;
            g.Set("base", server.Url); g.Set("saved", saved); g.Set("png", Png);
            TestGame.Lua(@"res, progress, done = {}, {}, 0
                local W = CS.WebUtil
                function keep(k) return function(t) res[k] = t; done = done + 1 end end
                W.RequestText(base .. 'page.txt', keep('text'), function(p) progress[#progress + 1] = p end)
                W.RequestData(base .. 'img.png', keep('data'), nil)
                W.RequestFile(base .. 'page.txt', saved, keep('file'), nil)
                W.RequestSprite(base .. 'img.png', keep('sprite'), nil)
                W.RequestText(base .. 'missing', keep('missing'), nil)
                W.RequestAssetBundle(base .. 'bundle', keep('bundle'), nil)
                W.RequestAudioClip(base .. 'clip.wav', keep('audio'), nil)");
            // A scene change while these run, and requests after it.
            Engine.LoadSceneNow("MainScene");
            // These two requests start after the scene change: one fails with 404 and one gets
            // status 201.
            TestGame.Lua(@"CS.WebUtil.RequestSprite(base .. 'missing', keep('nosprite'), nil)
                CS.WebUtil.RequestText(base .. 'made', keep('made'), nil)");
            // Nine results are expected: seven from before the scene change and two from after it.
            Assert.True(TestGame.RunUntil(() => g.Get<int>("done") == 9, 300000));

            object[] r = TestGame.Lua(@"local s = res.sprite.sprite.rect
                return res.text.text, res.text.error, res.data.data == png, res.file.error, s.width, s.height,
                    res.missing.error, progress[#progress], res.bundle.assetBundle:LoadAsset('a/pic.png') ~= nil, res.audio.audio.length,
                    res.nosprite.error, res.made.text, res.made.error");
            // Failures report the HTTP status line as error, and the last progress value reported
            // is 1.0.
            Assert.Equal(new object[] { "hello web", null, true, null, 3.0, 5.0, "HTTP/1.1 404 Not Found", 1.0, true, 0.5,
                "HTTP/1.1 404 Not Found", "made", null }, r);
            Assert.Equal("hello web", File.ReadAllText(saved));
        }

        [Fact]
        public void AsyncImageDownloadServesMemoryThenDiskCache()
        {
            TestGame.Boot();
            // The server is not in a using block because it is closed partway through, so later
            // loads can only come from the caches.
            var server = new LocalServer();
            server.Files["/img.png"] = Png;
            server.Files["/gone.png"] = Png;
            server.Codes["/gone.png"] = 404;
            // Cache files are named by the URL's CRC-32 cast to int, which lets the test find and
            // delete them.
            string url = server.Url + "img.png", cached = Application.persistentDataPath + "/ImageCache/" + (int)CrcUtil.Crc32(url);
            string gone = server.Url + "gone.png", goneCached = Application.persistentDataPath + "/ImageCache/" + (int)CrcUtil.Crc32(gone);
            TestGame.Env.Global.Set("url", url);
            TestGame.Env.Global.Set("gone", gone);
            TestGame.Lua(@"local go = CS.UnityEngine.GameObject('pic')
                img = go:AddComponent(typeof(CS.UnityEngine.UI.Image))
                img.sprite = CS.UnityEngine.Sprite.Create(CS.UnityEngine.Texture2D(1, 1), CS.UnityEngine.Rect(0, 0, 1, 1), CS.UnityEngine.Vector2.zero)
                dl = go:AddComponent(typeof(CS.AsyncImageDownload))");
            var img = TestGame.Env.Global.Get<Image>("img");
            Sprite initial = img.sprite;
            TestGame.Frames(1);
            try
            {
                // An image sent with an error status is neither shown nor cached.
                TestGame.Lua("dl:SetAsyncImage(gone)");
                // The wait ends when the failure is logged or the sprite changes; the sprite must
                // then still be the original.
                Assert.True(TestGame.RunUntil(() => TestGame.Log.Contains("404 Not Found") || img.sprite != initial, 300000));
                Assert.Same(initial, img.sprite);
                Assert.False(File.Exists(goneCached));

                TestGame.Lua("dl:SetAsyncImage(url)");
                Assert.True(TestGame.RunUntil(() => img.sprite.rect.width == 3, 300000));
                Sprite fetched = img.sprite;
                Assert.True(File.Exists(cached));
                server.Dispose();

                // With the server closed, setting the same URL again shows the same sprite
                // instance at once, from the memory cache.
                TestGame.Lua("dl:SetAsyncImage(''); dl:SetAsyncImage(url)");
                Assert.Same(fetched, img.sprite);
                // An empty URL restores the sprite the image had before any download.
                TestGame.Lua("dl:SetAsyncImage('')");
                Assert.Same(initial, img.sprite);

                // A new run: the memory cache is empty, the disk cache is not.
                ((IDictionary)typeof(AsyncImageDownload).GetField("mapSprite", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                // With the private static mapSprite cleared, the URL must load from the disk file,
                // giving a new sprite of the same 3 by 5 size.
                TestGame.Lua("dl:SetAsyncImage(url)");
                Assert.True(TestGame.RunUntil(() => img.sprite.rect.width == 3, 300000));
                Assert.NotSame(fetched, img.sprite);
                Assert.Equal(5, img.sprite.rect.height);
                // Only two requests ever reached the server, for gone.png and the first img.png;
                // the load from disk made none.
                Assert.Equal(2, server.Requests);
            }
            finally
            {
                // Cache files live under persistentDataPath and would outlast the test, so they
                // are deleted even when an assert fails.
                File.Delete(cached);
                File.Delete(goneCached);
            }
        }

        [Fact]
        public void ScreenFunctionsFromLua()
        {
            TestGame.Boot();
            // Both capture calls should return textures sized like the 200 by 100 rect.
            object[] r = TestGame.Lua(@"local U = CS.UnityEngine
                local canvas = U.GameObject('canvas'):AddComponent(typeof(U.Canvas))
                canvas.renderMode = U.RenderMode.ScreenSpaceOverlay
                local ui = U.GameObject('ui', typeof(U.RectTransform))
                ui.transform:SetParent(canvas.transform, false)
                local rt = ui:GetComponent(typeof(U.RectTransform))
                rt.sizeDelta = U.Vector2(200, 100)
                rt.position = U.Vector3(540, 960, 0)
                local grab = CS.LuaCall.GrabCameraTextureByUI(rt, U.GameObject('cam'):AddComponent(typeof(U.Camera)))
                local shot = CS.LuaCall.CaptureByUI(rt)
                CS.ScreenMgr.Init()
                return grab.width, grab.height, shot.width, shot.height, CS.ScreenMgr.ScreenType, CS.LuaCall.GetRunMode()");
            Assert.Equal(new object[] { 200, 100, 200, 100, 2, "DEBUG" }, r);
            // A tall phone is full screen.
            Screen.height = 2340;
            ScreenMgr.Init();
            // The height is restored before the assert because IsFullScreen keeps what Init
            // computed from 2340.
            Screen.height = 1920;
            Assert.True(ScreenMgr.IsFullScreen);
        }

        [Fact]
        public void QRCodeManagerTextureDecodesToItsText()
        {
            TestGame.Boot();
            var go = new GameObject("qr");
            var raws = new[] { go.AddComponent<RawImage>(), new GameObject("qr2").AddComponent<RawImage>() };
            var qr = go.AddComponent<QRCodeManager>();
            // Both raw images are handed over, and they must end up sharing one texture.
            qr.rawImage = raws;
            TestGame.Env.Global.Set("qr", qr);
            TestGame.Lua("qr:AsyncCreate('http://127.0.0.1/invite?code=42&name=邀请', '')");
            // The second image receiving a texture is taken as the end of the asynchronous work.
            Assert.True(TestGame.RunUntil(() => raws[1].texture != null, 300000));

            var tex = (Texture2D)raws[0].texture;
            Assert.Same(tex, raws[1].texture);
            Assert.Equal(512, tex.width);
            // Texture rows run bottom first; the reader takes them top first.
            Color32[] px = tex.GetPixels32();
            var gray = new byte[px.Length];
            // The reader's row y comes from texture row height - 1 - y, so reader row 0 is texture
            // row 511. The red channel serves as the gray level.
            for (int y = 0; y < tex.height; y++)
                for (int x = 0; x < tex.width; x++)
                    gray[y * tex.width + x] = px[(tex.height - 1 - y) * tex.width + x].r;
            var source = new RGBLuminanceSource(gray, tex.width, tex.height, RGBLuminanceSource.BitmapFormat.Gray8);
            // Decoding with ZXing's reader must give back the exact text, CJK characters included.
            var result = new QRCodeReader().decode(new BinaryBitmap(new HybridBinarizer(source)));
            Assert.Equal("http://127.0.0.1/invite?code=42&name=邀请", result.Text);
        }
    }
}
