using System;
using System.Collections;
using System.Collections.Generic;
using XLua;

/// <summary>
/// 动态消息体: a message defined at run time; its field values live in values, keyed by field name.
/// </summary>
public class DefMessage : Message
{
    public Dictionary<string, object> values = new Dictionary<string, object>();

    internal Action<LuaTable> callback;

    /// <summary>
    /// Lua function to get the reply.
    /// </summary>
    public void SetCallback(Action<LuaTable> callback)
    {
        this.callback = callback;
    }

    /// <summary>
    /// Takes from table the fields registered under msgId, each as its field type wants it; keys
    /// the message does not define are left.
    /// </summary>
    public void ConvCsharp(LuaTable table)
    {
        var info = MessageMgr.Instance.Get(msgId);
        if (_v.isNull(info))
        {
            _l.e("未找到消息体[{0}] ", msgId);
            return;
        }
        foreach (var f in info.fields.Values)
        {
            if (!table.ContainsKey(f.name))
            {
                continue;
            }
            if (f.fieldTag == WireFormat.INT || f.fieldTag == WireFormat.SYINT)
            {
                values[f.name] = table.Get<int>(f.name);
            }
            else if (f.fieldTag == WireFormat.LONG)
            {
                values[f.name] = table.Get<long>(f.name);
            }
            else if (f.fieldTag == WireFormat.STRING)
            {
                values[f.name] = table.Get<string>(f.name);
            }
            else
            {
                using (var sub = table.Get<LuaTable>(f.name))
                {
                    values[f.name] = f.fieldTag == WireFormat.OBJECT ? FromLua(f.msgId, sub) : FromLua(f, sub);
                }
            }
        }
    }

    private static DefMessage FromLua(int msgId, LuaTable table)
    {
        var msg = new DefMessage();
        msg.init(msgId, 1);
        msg.ConvCsharp(table);
        return msg;
    }

    private static object FromLua(MessageFieldInfo f, LuaTable array)
    {
        var messages = new List<Message>();
        var ints = new List<int>();
        var strings = new List<string>();
        for (int i = 1; i <= array.Length; i++)
        {
            if (f.fieldTag == WireFormat.LIST)
            {
                using (var item = array.Get<int, LuaTable>(i)) messages.Add(FromLua(f.msgId, item));
            }
            else if (f.fieldTag == WireFormat.INT_ARRAY)
            {
                ints.Add(array.Get<int, int>(i));
            }
            else
            {
                strings.Add(array.Get<int, string>(i));
            }
        }
        return f.fieldTag == WireFormat.LIST ? messages : f.fieldTag == WireFormat.INT_ARRAY ? (object)ints : strings;
    }

    /// <summary>
    /// A new Lua table holding msg's registered fields, defaults for those not set; null msg gives
    /// an empty table.
    /// </summary>
    internal static LuaTable ConvLua(Message msg)
    {
        var table = LuaMgr.Instance.Env.NewTable();
        var info = _v.isNotNull(msg) ? MessageMgr.Instance.Get(msg.msgId) : null;
        if (_v.isNotNull(info))
        {
            foreach (var f in info.fields.Values)
            {
                SetLua(table, f.name, f.GetValue(msg));
            }
        }
        return table;
    }

    private static void SetLua<TKey>(LuaTable table, TKey key, object value)
    {
        if (value is Message || value is IList)
        {
            var sub = value is Message ? ConvLua((Message)value) : LuaMgr.Instance.Env.NewTable();
            if (value is IList)
            {
                int i = 1;
                foreach (var item in (IList)value) SetLua(sub, i++, item);
            }
            table.Set(key, sub);
            sub.Dispose();
        }
        else
        {
            table.Set(key, value);
        }
    }
}
