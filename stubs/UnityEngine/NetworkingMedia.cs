// Stand-in for the Unity engine (UnityEngine.Networking media downloads, UnityEngine.WWW): asset bundles
// read from the downloaded bundle text, audio clips decoded from WAV data (length, channels, rate; no sound
// output), and the old WWW over UnityWebRequest.
using System;
using System.IO;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, OGGVORBIS = 14, WAV = 20, AUDIOQUEUE = 24 }

    /// <summary>Downloads a URL once made; a coroutine yielding it resumes when the transfer is over.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_request;
        public WWW(string url) { m_request = UnityWebRequest.Get(url); m_request.SendWebRequest(); }
        public override bool keepWaiting { get { return !m_request.isDone; } }
        /// <summary>A new texture of the downloaded image at each read; 8x8 and blank when the data is not an image.</summary>
        public Texture2D texture { get { var t = new Texture2D(8, 8); t.LoadImage(m_request.downloadHandler.data); return t; } }
        public void Dispose() { m_request.Dispose(); }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Makes the clip from the whole body once the transfer is over; null when it is not WAV data asked for as WAV
    /// (AUDIOQUEUE decodes on iOS only).</summary>
    public class DownloadHandlerAudioClip : DownloadHandlerBuffer
    {
        readonly string m_url;
        readonly AudioType m_type;
        AudioClip m_clip;
        bool m_decoded;
        public DownloadHandlerAudioClip(string url, AudioType audioType) { m_url = url; m_type = audioType; }
        public AudioClip audioClip
        {
            get
            {
                if (!m_decoded && isDone) { m_decoded = true; m_clip = m_type == AudioType.WAV ? DecodeWav(data, Path.GetFileNameWithoutExtension(m_url)) : null; }
                return m_clip;
            }
        }
        public static AudioClip GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerAudioClip)?.audioClip; }

        static AudioClip DecodeWav(byte[] d, string name)
        {
            if (d.Length < 12 || Encoding.ASCII.GetString(d, 0, 4) != "RIFF" || Encoding.ASCII.GetString(d, 8, 4) != "WAVE") return null;
            int channels = 0, rate = 0, block = 0;
            for (int p = 12; p + 8 <= d.Length;)
            {
                string id = Encoding.ASCII.GetString(d, p, 4);
                int size = BitConverter.ToInt32(d, p + 4);
                if (id == "fmt " && p + 24 <= d.Length) { channels = BitConverter.ToInt16(d, p + 10); rate = BitConverter.ToInt32(d, p + 12); block = BitConverter.ToInt16(d, p + 20); }
                else if (id == "data" && block > 0) return AudioClip.Create(name, Math.Min(size, d.Length - p - 8) / block, channels, rate, false);
                p += 8 + size + (size & 1);
            }
            return null;
        }
    }

    /// <summary>Reads the bundle from the whole body once the transfer is over; null, with the reason logged, when it is none.</summary>
    public class DownloadHandlerAssetBundle : DownloadHandlerBuffer
    {
        readonly string m_url;
        AssetBundle m_bundle;
        bool m_read;
        public DownloadHandlerAssetBundle(string url, uint crc) { m_url = url; }
        public AssetBundle assetBundle
        {
            get
            {
                if (m_read || !isDone) return m_bundle;
                m_read = true;
                try { m_bundle = AssetBundle.FromText(text, m_url); }
                catch (Exception e) { Debug.LogError("Failed to decompress data for the AssetBundle '" + m_url + "' (" + e.Message + ")"); }
                return m_bundle;
            }
        }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAudioClip(uri, audioType));
        }
    }
}
