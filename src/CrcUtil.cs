using System.Text;
using ICSharpCode.SharpZipLib.Checksum;

public class CrcUtil
{
    /// <summary>
    /// CRC-32 of the UTF-8 bytes of str.
    /// </summary>
    public static long Crc32(string str)
    {
        Crc32 crc = new Crc32();
        crc.Update(Encoding.UTF8.GetBytes(str));
        return crc.Value;
    }
}
