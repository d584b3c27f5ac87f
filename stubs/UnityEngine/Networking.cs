// Stand-in for the Unity engine (UnityEngine.Networking): UnityWebRequest doing real transfers over
// http and https (HttpClient) and over file URIs and absolute paths; completion is seen on a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        static readonly HttpClient s_client = new HttpClient();
        CancellationTokenSource m_cancel;
        volatile bool m_finished;
        internal long m_received, m_expected = -1;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        internal UnityWebRequest(string url, string method, DownloadHandler downloadHandler) : this(url, method) { this.downloadHandler = downloadHandler; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer()); }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public float downloadProgress
        {
            get { return isDone ? 1f : m_expected > 0 ? Math.Min(1f, (float)m_received / m_expected) : 0f; }
        }

        /// <summary>
        /// A second call starts another transfer here, unlike Unity, which throws
        /// InvalidOperationException once a request has been sent.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            downloadHandler = downloadHandler ?? new DownloadHandlerBuffer();
            m_cancel = new CancellationTokenSource();
            _ = Transfer(); // a local file is read at once; a download goes on in the background
            Engine.AddTicker(() =>
            {
                if (!m_finished) return false;
                isDone = true;
                op.Complete();
                return true;
            });
            return op;
        }

        async Task Transfer()
        {
            try
            {
                Uri uri;
                bool local = !Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile;
                if (local)
                {
                    // "file:///" + an absolute path (four slashes) names that path, as in Unity, not a network share
                    var path = uri == null ? url : uri.IsUnc && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)
                        ? "/" + Uri.UnescapeDataString(url.Substring(5).TrimStart('/')) : uri.LocalPath;
                    if (!File.Exists(path)) { Fail("Cannot connect to destination host"); return; }
                    var bytes = File.ReadAllBytes(path);
                    m_expected = bytes.Length;
                    downloadHandler.Begin(this);
                    downloadHandler.ReceiveData(bytes, bytes.Length);
                    m_received = bytes.Length;
                    responseCode = 200;
                }
                else
                {
                    var req = new HttpRequestMessage(new HttpMethod(method), uri);
                    using (var resp = await s_client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, m_cancel.Token))
                    {
                        responseCode = (long)resp.StatusCode;
                        m_expected = resp.Content.Headers.ContentLength ?? -1;
                        downloadHandler.Begin(this);
                        using (var s = await resp.Content.ReadAsStreamAsync())
                        {
                            var buf = new byte[16384];
                            int n;
                            while ((n = await s.ReadAsync(buf, 0, buf.Length, m_cancel.Token)) > 0)
                            {
                                downloadHandler.ReceiveData(buf, n);
                                m_received += n;
                            }
                        }
                        if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                    }
                }
                downloadHandler.Complete();
            }
            catch (OperationCanceledException) { Fail("Request aborted"); return; }
            catch (Exception e) { Fail(e is HttpRequestException ? "Cannot connect to destination host" : e.Message); return; }
            m_finished = true;
        }

        void Fail(string message)
        {
            error = message;
            isNetworkError = true;
            m_finished = true;
        }

        public void Abort()
        {
            if (m_finished || m_cancel == null) return;
            m_cancel.Cancel();
        }

        public void Dispose()
        {
            Abort();
            downloadHandler?.Dispose();
        }
    }

    /// <summary>Receives the body as it arrives, on the transfer's thread.</summary>
    public abstract class DownloadHandler : IDisposable
    {
        protected UnityWebRequest request;
        internal void Begin(UnityWebRequest r) { request = r; }
        protected internal abstract void ReceiveData(byte[] buffer, int length);
        protected internal virtual void Complete() { }
        public virtual byte[] data { get { return null; } }
        /// <summary>
        /// The body is always decoded as UTF-8 here, unlike Unity, which takes the charset from the
        /// Content-Type response header and falls back to UTF-8.
        /// </summary>
        public virtual string text { get { var d = data; return d == null ? null : System.Text.Encoding.UTF8.GetString(d); } }
        public bool isDone { get { return request != null && request.isDone; } }
        public virtual void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
        readonly MemoryStream m_stream = new MemoryStream();
        protected internal override void ReceiveData(byte[] buffer, int length) { m_stream.Write(buffer, 0, length); }
        public override byte[] data { get { return m_stream.ToArray(); } }
    }

    public class DownloadHandlerFile : DownloadHandler
    {
        readonly string m_path;
        FileStream m_file;
        public DownloadHandlerFile(string path) { m_path = path; }
        protected internal override void ReceiveData(byte[] buffer, int length)
        {
            if (m_file == null)
            {
                var dir = Path.GetDirectoryName(m_path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                m_file = File.Create(m_path);
            }
            m_file.Write(buffer, 0, length);
        }
        protected internal override void Complete()
        {
            if (m_file == null) File.WriteAllBytes(m_path, new byte[0]);
            m_file?.Dispose();
            m_file = null;
        }
        public override void Dispose() { m_file?.Dispose(); }
    }

    /// <summary>Decodes the body as an image once it has arrived; texture stays null if it is not one.</summary>
    public class DownloadHandlerTexture : DownloadHandlerBuffer
    {
        Texture2D m_texture;
        bool m_decoded;
        /// <summary>
        /// The readable argument is ignored in this stub, while in Unity it decides whether the
        /// texture's pixel data stays readable from scripts.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture
        {
            get
            {
                if (!m_decoded && isDone)
                {
                    m_decoded = true;
                    var t = new Texture2D(2, 2);
                    if (t.LoadImage(data)) m_texture = t;
                }
                return m_texture;
            }
        }
        public static Texture2D GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerTexture)?.texture; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(true));
        }
    }
}
