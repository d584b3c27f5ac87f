using System.Collections.Generic;

/// <summary>
/// 动态消息体: a message defined at run time; its field values live in values, keyed by field name.
/// </summary>
public class DefMessage : Message
{
    public Dictionary<string, object> values = new Dictionary<string, object>();
}
