// Stand-in for the project's QRCodeTool helper over ZXing.Net: encodes a text as a QR code on a worker
// thread; GetQRimage gives the black-on-white texture once the encoding is over, else null.
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public class QRCodeTool
{
    Task<BitMatrix> m_encoding;
    Texture2D m_image;

    public bool isEncodeing() { return m_encoding != null && !m_encoding.IsCompleted; }

    public void EncodeQRCode(string text, Vector2Int size)
    {
        m_image = null;
        var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.CHARACTER_SET, "UTF-8" }, { EncodeHintType.MARGIN, 1 } };
        m_encoding = Task.Run(() => new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, size.x, size.y, hints));
    }

    /// <summary>The texture is made here, on the caller's (main) thread; rows are flipped, textures keeping the bottom row first.</summary>
    public Texture2D GetQRimage()
    {
        if (m_image == null && m_encoding != null && m_encoding.IsCompleted && !m_encoding.IsFaulted)
        {
            var m = m_encoding.Result;
            var pixels = new Color32[m.Width * m.Height];
            for (int y = 0; y < m.Height; y++)
                for (int x = 0; x < m.Width; x++)
                {
                    byte v = m[x, m.Height - 1 - y] ? (byte)0 : (byte)255;
                    pixels[y * m.Width + x] = new Color32(v, v, v, 255);
                }
            m_image = new Texture2D(m.Width, m.Height);
            m_image.SetPixels32(pixels);
            m_image.Apply();
        }
        return m_image;
    }
}
