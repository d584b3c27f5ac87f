using System;

/// <summary>
/// 消息属性: the id and version a message class is registered under.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class MessageAttribute : Attribute
{
    public int MsgId { get; set; }

    public int Version { get; set; }

    public MessageAttribute(int msgId, int version)
    {
        this.MsgId = msgId;
        this.Version = version;
    }
}

/// <summary>
/// 消息体基类
/// </summary>
public class Message
{
    public int msgId;

    public int version;

    public Message()
    {
    }

    public Message(int msgId, int version)
    {
        init(msgId, version);
    }

    public void init(int msgId, int version)
    {
        this.msgId = msgId;
        this.version = version;
    }
}
