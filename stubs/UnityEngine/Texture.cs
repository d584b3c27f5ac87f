// Stand-in for the Unity engine (UnityEngine): textures with real pixels (PNG decode and encode through
// StbImageSharp and StbImageWriteSharp) and sprites over them. Nothing is drawn.
using System;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        protected int m_width, m_height;
        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
    }

    /// <summary>Pixels are kept bottom row first, as Unity does.</summary>
    public class Texture2D : Texture
    {
        Color32[] m_pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width; m_height = height; format = textureFormat;
            m_pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() { return (Color32[])m_pixels.Clone(); }
        /// <summary>
        /// An array of any length replaces the pixels here. Unity rejects an array smaller than
        /// width times height.
        /// </summary>
        public void SetPixels32(Color32[] colors) { m_pixels = (Color32[])colors.Clone(); }
        public void Apply() { }
        /// <summary>
        /// A coordinate outside the texture is dropped here. Unity instead clamps or repeats it,
        /// depending on the texture's wrap mode.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_width && y < m_height) m_pixels[y * m_width + x] = color; }

        /// <summary>Copies a region of the active render target (the screen when none) to (destX, destY). Nothing is
        /// rendered, so the region read is blank; the part outside the target is not read, as in Unity.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            var rt = RenderTexture.active;
            int sw = rt != null ? rt.width : Screen.width, sh = rt != null ? rt.height : Screen.height;
            int x0 = (int)source.x, y0 = (int)source.y, w = (int)source.width, h = (int)source.height;
            if (x0 < 0 || y0 < 0 || x0 + w > sw || y0 + h > sh) Debug.LogError("Trying to read pixels out of bounds");
            for (int y = Math.Max(0, y0); y < Math.Min(sh, y0 + h); y++)
                for (int x = Math.Max(0, x0); x < Math.Min(sw, x0 + w); x++)
                {
                    int dx = destX + x - x0, dy = destY + y - y0;
                    if (dx >= 0 && dy >= 0 && dx < m_width && dy < m_height) m_pixels[dy * m_width + dx] = default(Color32);
                }
        }

        /// <summary>Decodes a PNG or JPG; the texture takes the image's size. False when the bytes are not an image.</summary>
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        /// <summary>
        /// markNonReadable is ignored here, so the pixels stay readable. Unity frees the readable
        /// copy when it is true.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            m_width = img.Width; m_height = img.Height;
            m_pixels = new Color32[m_width * m_height];
            for (int y = 0; y < m_height; y++)
                for (int x = 0; x < m_width; x++)
                {
                    int s = ((m_height - 1 - y) * m_width + x) * 4;
                    m_pixels[y * m_width + x] = new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var rgba = new byte[m_width * m_height * 4];
            for (int y = 0; y < m_height; y++)
                for (int x = 0; x < m_width; x++)
                {
                    var c = m_pixels[(m_height - 1 - y) * m_width + x];
                    int d = (y * m_width + x) * 4;
                    rgba[d] = c.r; rgba[d + 1] = c.g; rgba[d + 2] = c.b; rgba[d + 3] = c.a;
                }
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(rgba, m_width, m_height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
                return ms.ToArray();
            }
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }
}
