/*
 * Reflection-based registry that describes network messages. Attributes on message classes and
 * their fields declare ids, versions, wire types and defaults, and MessageMgr reads them into
 * MessageInfo entries keyed by message id, each holding MessageFieldInfo entries keyed by field
 * index. MessageFieldInfo reads and writes a field's value either through the reflected field or,
 * for DefMessage objects, through the values dictionary. Dynamic messages are registered by
 * calling AddMessageInfo first and then AddMessageFieldInfo for each field. WireFormat holds the
 * type codes plus helpers for tags, big-endian integers and client time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// At most one MessageFieldAttribute is allowed per field, and that is the one AddProtocol reads.
/// </summary>
[global::System.AttributeUsage(global::System.AttributeTargets.Field, AllowMultiple = false)]
public class MessageFieldAttribute : global::System.Attribute
{
    /// <summary>
    /// 属性消息头1
    /// </summary>
    public int MsgId { get; set; }

    /// <summary>
    /// 属性消息类型 1整数 2字符串 3变长整数 4Message 5lish<Message> 6长整型
    /// </summary>
    public int FieldTag { get; set; }

    /// <summary>
    /// 属性标识
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// 默认整数
    /// </summary>
    public int DefaultIVal { get; set; }

    /// <summary>
    /// 默认字符串
    /// </summary>
    public string DefaultSVal { get; set; }

    /// <summary>
    /// 属性消息体
    /// </summary>
    /// <param name="index">属性ID</param>
    /// <param name="fieldTag">属性类型</param>
    /// <param name="defaultIVal">整数默认值</param>
    /// <param name="defaultSVal">字符串默认值</param>
    /// <param name="msgId">消息体</param>
    public MessageFieldAttribute(int index, int fieldTag, int defaultIVal = 0, string defaultSVal = "", int msgId = 0)
    {
        // Full constructor. The two shorter overloads chain here with zeros and "" and then set
        // the one value they carry.
        this.Index = index;
        this.FieldTag = fieldTag;
        this.DefaultIVal = defaultIVal;
        this.DefaultSVal = defaultSVal;
        this.MsgId = msgId;
    }

    /// <summary>
    /// 属性消息体（字符串）
    /// </summary>
    /// <param name="index">属性ID</param>
    /// <param name="fieldTag">属性类型</param>
    /// <param name="defaultSVal">字符串默认值</param>
    public MessageFieldAttribute(int index, int fieldTag, string defaultSVal = "") : this(index, fieldTag, 0, "", 0)
    {
        // C# picks this overload when the third argument is a string, e.g. [MessageField(1,
        // WireFormat.STRING, "")]. Only DefaultSVal differs from the base values.
        this.DefaultSVal = defaultSVal;
    }

    /// <summary>
    /// 属性消息体（消息体/列表）
    /// </summary>
    /// <param name="index">属性ID</param>
    /// <param name="fieldTag">属性类型</param>
    /// <param name="msgIdOrDefaultVal">整数默认值/消息体</param>
    public MessageFieldAttribute(int index, int fieldTag, int msgIdOrDefaultVal) : this(index, fieldTag, 0, "", 0)
    {
        // C# picks this overload when the third argument is an int, e.g. [MessageField(1,
        // WireFormat.SYINT, 0)], because it needs no omitted optional parameters. For OBJECT (4)
        // or LIST (5) the value becomes the nested message id; otherwise it becomes the integer
        // default.
        if (fieldTag == (int)WireFormat.OBJECT || fieldTag == (int)WireFormat.LIST)
        {
            this.MsgId = msgIdOrDefaultVal;
        }
        else
        {
            this.DefaultIVal = msgIdOrDefaultVal;
        }
    }
}
/// <summary>
/// Runtime description of one message field. AddProtocol builds it from MessageFieldAttribute, or a
/// caller supplies it to AddMessageFieldInfo; it reads and writes that field on a message object.
/// </summary>
internal class MessageFieldInfo
{
    /// <summary>
    /// Field字段名称
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 字段类型为消息体时的消息体标识ID
    /// </summary>
    public int msgId { get; set; }

    /// <summary>
    /// 字段标识
    /// </summary>
    public int index { get; set; }

    /// <summary>
    /// 字段类型 1整数 2字符串 3变长整数 4Message 5lish<Message> 6长整型
    /// </summary>
    public int fieldTag { get; set; }

    /// <summary>
    /// 字段为整数时的默认值
    /// </summary>
    public int defaultIVal { get; set; }

    /// <summary>
    /// 字段为字符串时的默认值，fieldTag的类型是多元素对象的时候需要业务里的注释里约好
    /// </summary>
    public String defaultSVal { get; set; }

    /// <summary>
    /// 消息体内的字段信息
    /// </summary>
    public System.Reflection.FieldInfo field { private get; set; }

    /// <summary>
    /// 构造方法
    /// </summary>
    public MessageFieldInfo()
    {
        // Starts with a zero id and index and an empty string default until the registering code
        // fills them in.
        this.name = "";
        this.msgId = 0;
        this.index = 0;
        this.defaultIVal = 0;
        this.defaultSVal = "";
    }

    /// <summary>
    /// 获取字段值
    /// </summary>
    /// <param name="obj">消息体对象</param>
    /// <returns>字段值</returns>
    public Object GetValue(Object obj)
    {
        // A null obj, or any exception (which is logged), yields null.
        if (_v.isNotNull(obj))
        {
            try
            {
                // This is an exact type test. Only a DefMessage instance itself uses the
                // dictionary path; any other type, including subclasses, is read through the
                // reflected field.
                if (typeof(DefMessage) == obj.GetType())
                {
                    var dic = ((DefMessage)obj).values;
                    if (dic.ContainsKey(name))
                    {
                        return dic[name];
                    }
                    else
                    {
                        // A missing key falls back to the declared default. Scalar defaults are
                        // returned without being stored.
                        if (fieldTag == (int)WireFormat.INT || fieldTag == (int)WireFormat.SYINT)
                        {
                            return defaultIVal;
                        }
                        else if (fieldTag == (int)WireFormat.STRING)
                        {
                            return defaultSVal;
                        }
                        else if (fieldTag == (int)WireFormat.OBJECT)
                        {
                            // Container types are created empty and stored under the field name,
                            // so changes the caller makes to the returned object stay in the
                            // message. A nested message is initialised with msgId and version 1.
                            var msg = new DefMessage();
                            msg.init(msgId, 1);
                            dic[name] = msg;
                            return msg;
                        }
                        else if (fieldTag == (int)WireFormat.LIST)
                        {
                            var list = new List<Message>();
                            dic[name] = list;
                            return list;
                        }
                        else if (fieldTag == (int)WireFormat.LONG)
                        {
                            return (long)defaultIVal;
                        }
                        else if (fieldTag == (int)WireFormat.INT_ARRAY)
                        {
                            var ints = new List<int>();
                            dic[name] = ints;
                            return ints;
                        }
                        else if (fieldTag == (int)WireFormat.STRING_ARRAY)
                        {
                            var strings = new List<string>();
                            dic[name] = strings;
                            return strings;
                        }
                        else
                        {
                            // Unknown tags give null.
                            return null;
                        }
                    }
                }
                else
                {
                    // For declared message classes, field is the public field that AddProtocol
                    // reflected.
                    return this.field.GetValue(obj);
                }
            }
            catch (Exception ex)
            {
                _l.e(ex);
            }
        }
        return null;
    }
    /// <summary>
    /// 赋值
    /// </summary>
    /// <param name="obj">对象</param>
    /// <param name="value">赋值对象</param>
    public void SetValue(Object obj, Object value)
    {
        // A null obj is ignored without logging.
        if (_v.isNotNull(obj))
        {
            if (typeof(DefMessage) == obj.GetType())
            {
                // For DefMessage, field is the "values" FieldInfo bound by AddMessageFieldInfo, so
                // this writes into the message's dictionary under the field name.
                var dic = field.GetValue(obj) as Dictionary<string, object>;
                dic[name] = value;
            }
            else
            {                
                this.field.SetValue(obj, value);
            }
        }
    }
    /// <summary>
    /// Returns 1 when the field holds a value different from its default and 0 when it is null,
    /// equal to its default or an empty collection. The value read comes back through val, so the
    /// caller need not read it again. Exceptions, such as an unboxing cast that does not match the
    /// stored type, are logged and give 0.
    /// </summary>
    public int NeedGen(Object obj, ref Object val)
    {
        if (_v.isNotNull(obj))
        {
            try
            {
                // For a DefMessage this read may create and store an empty container (see
                // GetValue), and that container then counts as empty here.
                val = this.GetValue(obj);

                if (_v.isNull(val))
                {
                    return 0;
                }

                if (fieldTag == (int)WireFormat.INT || fieldTag == (int)WireFormat.SYINT)
                {
                    if ((int)val == defaultIVal)
                    {
                        return 0;
                    }
                }
                else if (fieldTag == (int)WireFormat.STRING)
                {
                    if (((String)val).Equals(this.defaultSVal))
                    {
                        return 0;
                    }
                }
                else if (fieldTag == (int)WireFormat.LIST)
                {
                    if (_v.isEmpty((ICollection)val))
                    {
                        return 0;
                    }
                }
                else if (fieldTag == (int)WireFormat.LONG)
                {
                    // Compares the long against the int default widened to long; for example, 0L
                    // against DefaultIVal 0 gives 0.
                    if ((long)val == defaultIVal)
                    {
                        return 0;
                    }
                }
                else if (fieldTag == (int)WireFormat.INT_ARRAY)
                {
                    if (_v.isEmpty((ICollection<int>)val))
                    {
                        return 0;
                    }
                }
                else if (fieldTag == (int)WireFormat.STRING_ARRAY)
                {
                    if (_v.isEmpty((ICollection<string>)val))
                    {
                        return 0;
                    }
                }
                else
                {
                    // OBJECT and any other tag count as set whenever the value is non-null.
                    if (_v.isNull(val))
                    {
                        return 0;
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                _l.e(ex);
            }
        }
        return 0;
    }
}

/// <summary>
/// Registry entry for one message type: its id, version, the Type used to instantiate it, and its
/// fields keyed by field index.
/// </summary>
internal class MessageInfo
{
    /// <summary>
    /// 消息名
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 消息标识
    /// </summary>
    public int msgId { get; set; }

    /// <summary>
    /// 版本
    /// </summary>
    public int version { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    public Type type { get; set; }

    /// <summary>
    /// 字段列表
    /// </summary>
    public Dictionary<int, MessageFieldInfo> fields { get; set; }

    /// <summary>
    /// 构造方法
    /// </summary>
    public MessageInfo()
    {
        this.name = "";
        this.msgId = 0;
        this.version = 0;
    }

    /// <summary>
    /// 利用反射自动创建当前类型的默认实例
    /// </summary>
    public Message CreateMsg()
    {
        // The type needs a public parameterless constructor; init then stamps the registered id
        // and version. Failures are logged and return null.
        try
        {
            Message msg = (Message)System.Activator.CreateInstance(this.type);

            msg.init(this.msgId, this.version);

            return msg;
        }
        catch (Exception e)
        {
            _l.e(e);
        }
        return null;
    }
}

/// <summary>
/// 消息管理类
/// </summary>
internal class MessageMgr
{
    /// <summary>
    /// Created lazily by Instance and reset to null by Dispose.
    /// </summary>
    private static MessageMgr s_instance;

    /// <summary>
    /// 协议列表
    /// </summary>
    private Dictionary<int, MessageInfo> messageProtocols = new Dictionary<int, MessageInfo>();

    /// <summary>
    /// 标示符索引列表
    /// </summary>
    private Dictionary<int, String> alias = new Dictionary<int, string>();

    /// <summary>
    /// 构造方法
    /// </summary>
    private MessageMgr()
    {
        // 心跳
        this.AddProtocol(typeof(HeartRequest));
        // Every new instance, including one built after Dispose, starts with these two protocols
        // registered.
        this.AddProtocol(typeof(NoticeMssage));
    }

    /// <summary>
    /// 消息管理类实例
    /// </summary>
    public static MessageMgr Instance
    {
        get
        {
            // Dispose sets s_instance to null, so the next access builds a fresh manager.
            if (s_instance == null)
            {
                // new出消息管理类实例，用于添加新到消息列表中
                s_instance = new MessageMgr();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// 释放消息管理类
    /// </summary>
    public void Dispose()
    {
        // Clears both tables and drops the singleton. Code still holding the old reference keeps
        // an empty manager.
        this.messageProtocols.Clear();

        this.alias.Clear();

        s_instance = null;
    }

    /// <summary>
    /// 添加协议
    /// </summary>
    /// <param name="msgType">协议类型</param>
    public void AddProtocol(Type msgType)
    {
        // 获取类型上指定类型的自定义属性，var为MessageAttribute,通过这个获取消息属性列表
        if (msgType.IsDefined(typeof(MessageAttribute), false))
        {
            // Only the first MessageAttribute is read; types without one are skipped without
            // logging.
            var attrs = msgType.GetCustomAttributes(typeof(MessageAttribute), false);

            var msgAttr = attrs[0] as MessageAttribute;
            if (_v.isNotNull(msgAttr))
            {
                // An id that is already registered keeps its first entry; the later type is
                // ignored with a warning.
                if (_v.isNotNull(Get(msgAttr.MsgId)))
                {
                    _l.w("消息体[{0}]已添加", msgAttr.MsgId);
                    return;
                }

                MessageInfo info = new MessageInfo();
                info.name = msgType.Name;
                info.msgId = msgAttr.MsgId;
                info.version = msgAttr.Version;
                info.type = msgType;
                info.fields = new Dictionary<int, MessageFieldInfo>();

                // GetFields with no binding flags returns public fields only, so annotated
                // non-public fields are not collected.
                FieldInfo[] fs = msgType.GetFields();

                foreach (FieldInfo f in fs)
                {
                    if (f.IsDefined(typeof(MessageFieldAttribute), false))
                    {
                        MessageFieldAttribute fieldAttr = (MessageFieldAttribute)f.GetCustomAttributes(typeof(MessageFieldAttribute), false)[0];

                        if (!_v.isNull(fieldAttr))
                        {
                            MessageFieldInfo field = new MessageFieldInfo();
                            field.name = f.Name;
                            field.index = fieldAttr.Index;
                            field.fieldTag = fieldAttr.FieldTag;
                            field.defaultIVal = fieldAttr.DefaultIVal;
                            field.defaultSVal = fieldAttr.DefaultSVal;
                            field.msgId = fieldAttr.MsgId;
                            field.field = f;
                            // Fields are keyed by Index; two fields with the same Index make
                            // Dictionary.Add throw.
                            info.fields.Add(field.index, field);
                        }
                    }
                }
                // The info is registered only after all its fields have been collected.
                messageProtocols.Add(info.msgId, info);
            }
        }
    }

    /// <summary>
    /// 获取协议
    /// </summary>
    /// <param name="msgId">协议标识</param>
    public MessageInfo Get(int msgId)
    {
        if (messageProtocols.ContainsKey(msgId))
        {
            return messageProtocols[msgId];
        }
        return null;
    }

    /// <summary>
    /// 利用DefMessage动态注册协议
    /// </summary>
    public bool AddMessageInfo(MessageInfo msg)
    {
        // Replaces any fields on the passed info with an empty table. Fields are then added
        // through AddMessageFieldInfo, which must therefore run after this call.
        if (!this.messageProtocols.ContainsKey(msg.msgId))
        {
            msg.fields = new Dictionary<int, MessageFieldInfo>();

            this.messageProtocols.Add(msg.msgId, msg);

            return true;
        }
        else
        {
            _l.e("消息体[{0}] 标识 {1} 已存在", msg.name, msg.msgId);
        }
        return false;
    }

    /// <summary>
    /// 利用DefMessage动态注册协议字段信息
    /// </summary>
    public void AddMessageFieldInfo(int msgId, MessageFieldInfo msgField)
    {
        var msgInfo = this.Get(msgId);
        if (_v.isNotNull(msgInfo))
        {
            // Binds every dynamic field to the type's "values" field, which GetValue and SetValue
            // use only when the object is exactly a DefMessage. A duplicate index throws on Add.
            msgField.field = msgInfo.type.GetField("values");

            msgInfo.fields.Add(msgField.index, msgField);
        }
        else
        {
            _l.e("未找到消息体[{0}] ", msgId);
        }
    }

    /// <summary>
    /// 注册索引
    /// </summary>
    /// <param name="key">标识</param>
    /// <param name="value">名称</param>
    public void AddAlias(int key, string value)
    {
        // The first registration wins; duplicates only log a warning.
        if (this.alias.ContainsKey(key))
        {
            _l.w("alias name exist:key:" + key + ",name:" + value);
            return;
        }
        this.alias.Add(key, value);
    }

    /// <summary>
    /// 注册索引（模块）
    /// </summary>
    /// <param name="key">标识</param>
    /// <param name="value">名称</param>
    public void AddModAlias(int key, String value)
    {
        // Module aliases live in the same table, offset by 100000; for example, module key 5 is
        // stored as 100005. Plain keys at or above 100000 can therefore collide with module keys.
        key += 100000;
        if (this.alias.ContainsKey(key))
        {
            _l.w("alias name exist:key:" + key + ",name:" + value);
            return;
        }
        this.alias.Add(key, value);
    }

    /// <summary>
    /// 获取索引
    /// </summary>
    /// <param name="key">标识</param>
    public string GetAlias(int key)
    {
        if (this.alias.ContainsKey(key))
        {
            return this.alias[key];
        }

        // An unknown key comes back as its number in text, e.g. 42 → "42".
        return key + "";
    }

    /// <summary>
    /// 获取索引（模块）
    /// </summary>
    public string GetModAlias(int key)
    {
        key += 100000;
        if (this.alias.ContainsKey(key))
        {
            return this.alias[key];
        }
        // An unknown module key returns the offset number, e.g. 5 → "100005".
        return key + "";
    }
}

/// <summary>
/// 消息格式
/// </summary>
internal class WireFormat
{
    /// <summary>
    /// 整数类型
    /// </summary>
    public const byte INT = 1;

    /// <summary>
    /// 字符串类型
    /// </summary>
    public const byte STRING = 2;

    /// <summary>
    /// 变长整数类型
    /// </summary>
    public const byte SYINT = 3;

    /// <summary>
    /// 消息体
    /// </summary>
    public const byte OBJECT = 4;

    /// <summary>
    /// 列表
    /// </summary>
    public const byte LIST = 5;

    /// <summary>
    /// 长整型
    /// </summary>
    public const byte LONG = 6;

    /// <summary>
    /// 整数列表
    /// </summary>
    public const byte INT_ARRAY = 7;

    /// <summary>
    /// 字符串列表
    /// </summary>
    public const byte STRING_ARRAY = 0;

    /// <summary>
    /// 标签类型的值所占的位
    /// </summary>
    private const byte TAG_TYPE_BITS = 3;

    /// <summary>
    /// 标签类型的值的掩码
    /// </summary>
    private const byte TAG_TYPE_MASK = 7;

    /// <summary>
    /// Tick count of midnight on the day of the first GetClientTime call, kept for the rest of the
    /// process.
    /// </summary>
    private static long today;

    /// <summary>
    /// 获取标签类型
    /// </summary>
    public static byte GetTagWireType(byte tag)
    {
        // The low 3 bits carry the wire type; for example, tag 42 (binary 101010) gives 2.
        return (byte)(tag & TAG_TYPE_MASK);
    }

    /// <summary>
    /// 获取标签字段编号
    /// </summary>
    public static byte GetTagFieldNumber(byte tag)
    {
        // The upper bits carry the field number: RightMove(42, 3) shifts 42 → 21 → 5, so tag 42 is
        // field 5.
        return RightMove(tag, TAG_TYPE_BITS);
    }

    /// <summary>
    /// 创建标签
    /// </summary>
    public static byte MakeTag(byte fieldNumber, byte wireType)
    {
        // Inverse of the two getters: MakeTag(5, 2) = 40 | 2 = 42. Only field numbers 0–31 survive
        // the byte cast.
        return (byte)(fieldNumber << TAG_TYPE_BITS | wireType);
    }

    /// <summary>
    /// 转换类型名称
    /// </summary>
    /// <param name="type">类型</param>
    public static String ConvFieldName(int type)
    {
        if (type == INT)
        {
            return "int";
        }
        else if (type == SYINT)
        {
            return "syint";
        }
        else if (type == STRING)
        {
            return "string";
        }
        else if (type == LIST)
        {
            return "list";
        }
        else if (type == OBJECT)
        {
            return "object";
        }
        else if (type == LONG)
        {
            return "long";
        }
        else if (type == INT_ARRAY)
        {
            return "int[]";
        }
        else if (type == STRING_ARRAY)
        {
            return "string[]";
        }
        else
        {
            // Unknown codes return the number as text.
            return type + "";
        }
    }

    private static byte RightMove(int value, byte pos)
    {
        if (pos != 0)
        {
            // Shifts one bit, masks to the low byte, then shifts the remaining pos−1 bits. When
            // pos is 0 the value is only cast to byte.
            int mask = 0xff;
            value = value >> 1;
            value &= mask;
            value = value >> (pos - 1);
        }
        return (byte)value;
    }

    /// <summary>
    /// Reads 4 bytes big-endian starting at offset, e.g. 00 00 01 02 → 258. It needs offset+3 to be
    /// inside data.
    /// </summary>
    public static int GetInt32(byte[] data, int offset)
    {
        // 大端 小端处理
        return (int)(((data[offset++] << 24) & 0xff000000L)
            | ((data[offset++] << 16) & 0xff0000)
            | ((data[offset++] << 8) & 0xff00)
            | (data[offset++] & 0xff));
    }
    /// <summary>
    /// Same as GetInt32 but for 2 bytes: 01 02 → 258.
    /// </summary>
    public static Int16 GetInt16(byte[] data, int offset)
    {
        return (Int16)((Int16)(0 | (Int16)((data[offset++] << 8) & 0xff00))
            | (Int16)(data[offset++] & 0xff));
    }

    /// <summary>
    /// 获取当前时间
    /// </summary>
    public static int GetClientTime()
    {
        var clientTime = DateTime.Now;

        if (today == 0)
        {
            today = new DateTime(clientTime.Year, clientTime.Month, clientTime.Day, 0, 0, 0, 0).Ticks;
        }
        // Ticks are 100 ns, so dividing by 1000 gives 100-microsecond units since the cached
        // midnight; one second after it gives 10000. The count keeps rising past the next midnight
        // because the base is never refreshed.
        return (int)((clientTime.Ticks - today) / 1000L);
    }
}
