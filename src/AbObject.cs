/*
 * Wraps one loaded AssetBundle with bookkeeping about it: a use counter, the names holding
 * references plus their count, dependencies and a byte length. Put(ab) must come first, since Load
 * and LoadAsset return null while no bundle is set, and ToString(int) turns the counters into one
 * aligned report line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using Object = UnityEngine.Object;

public class AbObject
{
    public AbObject()
    {
        IsLoadDependency = false;
        ReferenceCount = 0;
        UsedCount = 0;
    }
    private AssetBundle m_ab;
    private Dictionary<string, Object> m_objs = new Dictionary<string, Object>();
    public int UsedCount { get; set; }

    public List<string> ReferenceList { get; set; }
    public int ReferenceCount { get; set; }

    public long Length { get; set; }
    public bool IsLoadDependency { get; set; }

    public List<string> Dependencies { get; set; }

    public string Name { get; set; }

    public void Put(AssetBundle ab)
    {
        m_ab = ab;
    }

    public void Put(string name, UnityEngine.Object obj)
    {
    }

    public Object Load(string name)
    {
        if (m_ab != null)
        {
            return m_ab.LoadAsset(name);
        }
        return null;
    }

    public void Unload()
    {
        // Unity's Unload(false) frees the bundle's data but leaves assets already loaded from it
        // alive.
        if (m_ab != null)
            m_ab.Unload(false);
    }

    /// <summary>
    /// 打包全部后用这个
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public T LoadAsset<T>(string path) where T : Object
    {
        T t = null;
        if (m_ab != null)
        {
            try
            {
                // The as cast yields null for an asset that is not a T; a load exception is logged
                // and also gives null.
                t = m_ab.LoadAsset(path, typeof(T)) as T;
            }
            catch (Exception ex)
            {
                _l.e(ex.Message);
                return null;
            }
        }
        return t;



    }

    public void AddDependency(string dependency)
    {
        IsLoadDependency = true;
        if (Dependencies == null)
        {
            Dependencies = new List<string>();
        }
        Dependencies.Add(dependency);
    }
    public void Retain(string referenceName)
    {
        if (ReferenceList == null)
        {
            ReferenceList = new List<string>();
        }
        // Duplicate names are allowed and each counts once, so ReferenceCount equals
        // ReferenceList.Count as long as only Retain and Release change them.
        ReferenceList.Add(referenceName);
        ReferenceCount++;
    }

    /// <summary>
    /// 删除引用
    /// </summary>
    /// <param name="referenceName"></param>
    public void Release(string referenceName)
    {
        if (ReferenceList == null) return;
        if (ReferenceList.Contains(referenceName))
        {
            // List.Remove drops only the first matching entry, so a name retained twice needs two
            // releases.
            ReferenceList.Remove(referenceName);
            ReferenceCount--;
        }
        else
        {
            _l.w("AbObject", "{0} not exists referenceName[{1}]", Name, referenceName);
        }
    }
    public void Used()
    {
        UsedCount++;
    }

    public string ToString(int maxLength)
    {
        // offset aligns the Length column: maxLength 20 and a 12-character Name give offset 8,
        // padded to 10 spaces. A Name more than two characters longer than maxLength makes
        // PadRight throw on the negative width.
        int offset = maxLength - Name.Length;
        string result = "";
        if (ReferenceList != null && ReferenceList.Count > 0)
        {
            result = "[";
            foreach (var refe in ReferenceList)
            {
                result += refe + ",";
            }
            result += "]";
        }
        return string.Format("Use:{1}, \tReference:{2}, \tName:{0}, {5}Length:{3}, \t{4} \n", Name, UsedCount, ReferenceCount, FileUtils.Instance.ToNetSize(Length), result, "".PadRight(offset + 2, ' '));
    }
}
