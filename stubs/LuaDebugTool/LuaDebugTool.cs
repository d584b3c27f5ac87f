// Stand-in for the LuaIde debugger helper LuaDebugTool: lists the members, list items or dictionary entries
// of a C# object (by reflection) as LuaValueInfo/SearchValueInfo for the debugger's Lua side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class LuaDebugTool
{
    /// <summary>The value under rightPath (member name, list index or dictionary key) of leftPath.</summary>
    public static object getCSharpValue(object leftPath, string rightPath)
    {
        return SearchDataInfo(leftPath).TryGetValue(rightPath, out var info) ? info.value : null;
    }

    public static List<LuaValueInfo> convertLuaValueInfos(Dictionary<string, SearchValueInfo> dictInfo)
    {
        return dictInfo.Values.Select(v => v.luaValueInfo).ToList();
    }

    public static List<LuaValueInfo> getUserDataInfo(object userObj)
    {
        return convertLuaValueInfos(SearchDataInfo(userObj));
    }

    public static LuaIdeDebugInsTypeEnum getInsType(Type type)
    {
        if (typeof(IDictionary).IsAssignableFrom(type)) return LuaIdeDebugInsTypeEnum.KeyValue;
        if (typeof(IList).IsAssignableFrom(type)) return LuaIdeDebugInsTypeEnum.List;
        return LuaIdeDebugInsTypeEnum.None;
    }

    /// <summary>Public fields and properties of the object, or its items/entries when it is a list/dictionary.</summary>
    public static Dictionary<string, SearchValueInfo> SearchDataInfo(object userData)
    {
        var result = new Dictionary<string, SearchValueInfo>();
        if (userData == null) return result;
        Type type = userData.GetType();
        switch (getInsType(type))
        {
            case LuaIdeDebugInsTypeEnum.List: return getListValues(userData);
            case LuaIdeDebugInsTypeEnum.KeyValue: return getDictionaryValues(userData);
        }
        foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            Add(result, f.Name, () => f.GetValue(userData));
        foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            if (p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && !result.ContainsKey(p.Name))
                Add(result, p.Name, () => p.GetValue(userData));
        return result;
    }

    public static Dictionary<string, SearchValueInfo> getListValues(object listObj)
    {
        var result = new Dictionary<string, SearchValueInfo>();
        int i = 0;
        foreach (var item in (IEnumerable)listObj)
        {
            object value = item;
            Add(result, (i++).ToString(), () => value);
        }
        return result;
    }

    public static Dictionary<string, SearchValueInfo> getDictionaryValues(object listObj)
    {
        var result = new Dictionary<string, SearchValueInfo>();
        foreach (DictionaryEntry entry in (IDictionary)listObj)
            Add(result, entry.Key.ToString(), () => entry.Value);
        return result;
    }

    // A getter that throws shows its error as the value text.
    static void Add(Dictionary<string, SearchValueInfo> result, string name, Func<object> read)
    {
        object value;
        string text;
        try
        {
            value = read();
            text = value?.ToString() ?? "nil";
        }
        catch (Exception e)
        {
            value = null;
            text = (e.InnerException ?? e).Message;
        }
        var info = new LuaValueInfo
        {
            name = name,
            valueType = value?.GetType().Name ?? "nil",
            valueStr = text,
            isValue = value == null || value is string || value.GetType().IsPrimitive || value is Enum || value is decimal
        };
        result[name] = new SearchValueInfo { key = name, value = value, luaValueInfo = info };
    }
}
