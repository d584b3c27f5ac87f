/*
 * One growable byte array serves as both write buffer and read buffer: writes append at length,
 * reads consume from position toward length. The integer, string and list writers combine into
 * WriteMessage, which walks the fields MessageMgr has registered for the message; ReadMessage does
 * the reverse, using the same registry to map each tag back to its field. Frame puts the header in
 * front of an encoded body, and ReadFrame pulls one frame from a stream, returning a buffer
 * positioned at the body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// 字节缓冲: big-endian integers, message bodies and the network frame.
/// Frame, the one layout on the wire both ways: int32 length of what follows | byte module |
/// int16 action | body. A body holds the fields MessageFieldInfo.NeedGen picks, each a tag byte
/// (WireFormat.MakeTag(index, type)) and its value: INT int32, LONG int64, SYINT zigzag varint,
/// STRING int32 byte count + UTF-8, OBJECT int32 byte count + body, LIST int32 count + OBJECT values,
/// INT_ARRAY int32 count + SYINT values, STRING_ARRAY int32 count + STRING values. Fields left out
/// keep their defaults; unknown fields are skipped.
/// </summary>
public class IoBuffer
{
    /// <summary>
    /// Backing store; its size is the capacity, which may exceed length.
    /// </summary>
    private byte[] data;
    /// <summary>
    /// Count of valid bytes; every write appends here, whatever position is.
    /// </summary>
    private int length;
    /// <summary>
    /// Read cursor; reads never pass length.
    /// </summary>
    private int position;

    public IoBuffer(int capacity = 64)
    {
        data = new byte[capacity];
    }

    /// <summary>
    /// Wraps the caller's array without copying, ready to read from its first byte.
    /// </summary>
    public IoBuffer(byte[] bytes)
    {
        data = bytes;
        length = bytes.Length;
    }

    public int Remaining { get { return length - position; } }

    public IoBuffer WriteBytes(byte[] b, int offset, int count)
    {
        if (length + count > data.Length)
        {
            // Grows to double or to exactly what is needed, whichever is larger, e.g. capacity 64,
            // length 60, count 10 gives 128.
            Array.Resize(ref data, Math.Max(data.Length * 2, length + count));
        }
        Buffer.BlockCopy(b, offset, data, length, count);
        length += count;
        return this;
    }

    public IoBuffer WriteByte(byte v)
    {
        return WriteBytes(new[] { v }, 0, 1);
    }

    public IoBuffer WriteShort(short v)
    {
        // Most significant byte first, e.g. WriteInt(0x01020304) writes 01 02 03 04.
        return WriteBytes(new[] { (byte)(v >> 8), (byte)v }, 0, 2);
    }

    public IoBuffer WriteInt(int v)
    {
        return WriteBytes(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
    }

    public IoBuffer WriteLong(long v)
    {
        // High 32 bits, then low 32 bits.
        return WriteInt((int)(v >> 32)).WriteInt((int)v);
    }

    public IoBuffer WriteSyint(int v)
    {
        // Zigzag maps 0, -1, 1, -2 to 0, 1, 2, 3; then 7 bits per byte, low group first, high bit
        // set on all but the last. E.g. 300 becomes 600, written as 0xD8 0x04.
        uint u = (uint)((v << 1) ^ (v >> 31));
        for (; u >= 0x80; u >>= 7)
        {
            WriteByte((byte)(u | 0x80));
        }
        return WriteByte((byte)u);
    }

    public IoBuffer WriteString(string s)
    {
        // A null string is written as an empty one; the prefix counts UTF-8 bytes, not characters.
        var b = Encoding.UTF8.GetBytes(s ?? "");
        return WriteInt(b.Length).WriteBytes(b, 0, b.Length);
    }

    public byte[] ReadBytes(int count)
    {
        // A bad count throws before position moves.
        if (count < 0 || count > Remaining)
        {
            throw new EndOfStreamException();
        }
        var r = new byte[count];
        Buffer.BlockCopy(data, position, r, 0, count);
        position += count;
        return r;
    }

    public byte ReadByte()
    {
        return ReadBytes(1)[0];
    }

    public short ReadShort()
    {
        return WireFormat.GetInt16(ReadBytes(2), 0);
    }

    public int ReadInt()
    {
        return WireFormat.GetInt32(ReadBytes(4), 0);
    }

    public long ReadLong()
    {
        // The low word goes through uint so its sign bit cannot spread into the high 32 bits.
        return ((long)ReadInt() << 32) | (uint)ReadInt();
    }

    public int ReadSyint()
    {
        uint u = 0;
        for (int shift = 0; ; shift += 7)
        {
            byte b = ReadByte();
            u |= (uint)(b & 0x7f) << shift;
            if (b < 0x80)
            {
                // Undoes the zigzag, e.g. u = 3 gives 1 ^ -1 = -2.
                return (int)(u >> 1) ^ -(int)(u & 1);
            }
        }
    }

    public string ReadString()
    {
        return Encoding.UTF8.GetString(ReadBytes(ReadInt()));
    }

    /// <summary>
    /// Writes msg's body, its fields found through MessageMgr under msg.msgId.
    /// </summary>
    public IoBuffer WriteMessage(Message msg)
    {
        var info = MessageMgr.Instance.Get(msg.msgId);
        if (_v.isNull(info))
        {
            // An unregistered id writes no bytes at all.
            _l.e("未找到消息体[{0}] ", msg.msgId);
            return this;
        }
        foreach (var f in info.fields.Values)
        {
            object v = null;
            // The field is written only when NeedGen returns 1, using the value it left in v.
            if (f.NeedGen(msg, ref v) == 1)
            {
                // One byte carries both the field index and the wire type, so a reader can skip
                // unknown fields.
                WriteByte(WireFormat.MakeTag((byte)f.index, (byte)f.fieldTag));
                WriteValue(f.fieldTag, v);
            }
        }
        return this;
    }

    private void WriteValue(int type, object v)
    {
        switch (type)
        {
            case WireFormat.INT: WriteInt((int)v); break;
            case WireFormat.SYINT: WriteSyint((int)v); break;
            case WireFormat.LONG: WriteLong((long)v); break;
            case WireFormat.STRING: WriteString((string)v); break;
            case WireFormat.OBJECT:
                // A nested body is encoded separately first, because its byte count must come
                // before it.
                var body = new IoBuffer().WriteMessage((Message)v);
                WriteInt(body.length).WriteBytes(body.data, 0, body.length);
                break;
            default:
                // Covers LIST, INT_ARRAY and any other type: items go out as OBJECT, SYINT or
                // STRING respectively.
                var items = (ICollection)v;
                WriteInt(items.Count);
                foreach (var item in items)
                {
                    WriteValue(type == WireFormat.LIST ? WireFormat.OBJECT : type == WireFormat.INT_ARRAY ? WireFormat.SYINT : WireFormat.STRING, item);
                }
                break;
        }
    }

    /// <summary>
    /// Reads a body of count bytes into a new message registered under msgId (null when none is).
    /// </summary>
    public Message ReadMessage(int msgId, int count)
    {
        if (count < 0 || count > Remaining)
        {
            throw new EndOfStreamException();
        }
        // Marks where this body ends, so nested bodies stop at their own bounds.
        int end = position + count;
        var info = MessageMgr.Instance.Get(msgId);
        var msg = _v.isNotNull(info) ? info.CreateMsg() : null;
        while (position < end)
        {
            byte tag = ReadByte();
            int type = WireFormat.GetTagWireType(tag);
            MessageFieldInfo f = null;
            if (_v.isNotNull(info))
            {
                info.fields.TryGetValue(WireFormat.GetTagFieldNumber(tag), out f);
            }
            // The value is read even when the field is unknown, to move past it; nested objects
            // use the field's msgId, or 0 when unknown.
            var v = ReadValue(type, _v.isNotNull(f) ? f.msgId : 0);
            // Kept only when the field is known, a message exists and the wire type matches the
            // declared type; otherwise it is dropped.
            if (_v.isNotNull(f) && _v.isNotNull(msg) && f.fieldTag == type)
            {
                f.SetValue(msg, v);
            }
        }
        // Null for an unregistered msgId, with its bytes still consumed.
        return msg;
    }

    private object ReadValue(int type, int msgId)
    {
        switch (type)
        {
            case WireFormat.INT: return ReadInt();
            case WireFormat.SYINT: return ReadSyint();
            case WireFormat.LONG: return ReadLong();
            case WireFormat.STRING: return ReadString();
            case WireFormat.OBJECT: return ReadMessage(msgId, ReadInt());
            case WireFormat.LIST:
                var list = new List<Message>();
                // Each element carries its own byte count, as WriteValue's OBJECT case writes it.
                for (int n = ReadInt(); n > 0; n--) list.Add(ReadMessage(msgId, ReadInt()));
                return list;
            case WireFormat.INT_ARRAY:
                var ints = new List<int>();
                for (int n = ReadInt(); n > 0; n--) ints.Add(ReadSyint());
                return ints;
            case WireFormat.STRING_ARRAY:
                var strings = new List<string>();
                for (int n = ReadInt(); n > 0; n--) strings.Add(ReadString());
                return strings;
        }
        // An unknown wire type cannot be skipped, since its length is unknown.
        throw new InvalidDataException("wire type " + type);
    }

    /// <summary>
    /// One frame: length, module, action, body.
    /// </summary>
    public static byte[] Frame(byte module, short action, IoBuffer body)
    {
        // The length field counts module, action and body (body + 3). The buffer is sized body +
        // 7, so it never grows and data holds exactly the frame; a 10-byte body gives length 13
        // and 17 bytes in all.
        return new IoBuffer(body.length + 7).WriteInt(body.length + 3).WriteByte(module).WriteShort(action)
            .WriteBytes(body.data, 0, body.length).data;
    }

    /// <summary>
    /// Reads the next frame from s; false when s ends before it.
    /// </summary>
    public static bool ReadFrame(Stream s, out byte module, out short action, out IoBuffer body)
    {
        module = 0;
        action = 0;
        body = null;
        var reader = new BinaryReader(s);
        var head = reader.ReadBytes(4);
        if (head.Length < 4)
        {
            // BinaryReader returns fewer bytes at end of stream; an incomplete header means no
            // frame.
            return false;
        }
        int len = WireFormat.GetInt32(head, 0);
        var rest = reader.ReadBytes(len);
        if (rest.Length < len)
        {
            // A frame cut off after its header is an error, not a clean end.
            throw new EndOfStreamException();
        }
        // After the three header bytes are read, Remaining is exactly the body.
        body = new IoBuffer(rest);
        module = body.ReadByte();
        action = body.ReadShort();
        return true;
    }
}
