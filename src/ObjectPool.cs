/*
 * Reuses instantiated prefabs through a static map from prefab path to a stack of idle objects.
 * Idle objects sit under one of two inactive, persistent containers, grouped under a child named
 * after the prefab file. One container is for world objects placed far off-screen; the other is a
 * RectTransform container for UI, sized to the screen. Instance rebuilds the map and containers
 * whenever ReleaseAll has run. OutPool pops from the same stacks that EnterPool, PreCreate and
 * PreCreatView fill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XLua;

public class ObjectPool
{
    private static Dictionary<string, Stack<GameObject>> _pool;
    private static GameObject _poolContainer;
    private static GameObject _uiPoolContainer;
    /// <summary>
    /// Starts true so the first Instance access builds the pool; ReleaseAll sets it back to true.
    /// </summary>
    private static bool _isRelease = true;


    private static ObjectPool _instance = null;

    //类设计为private 私有 
    private ObjectPool() { }

    /// <summary>
    /// Every access checks _isRelease first, so going through Instance after ReleaseAll restores
    /// _pool before it is used.
    /// </summary>
    public static ObjectPool Instance
    {
        get
        {
            if (_isRelease)
            {
                Init();
            }
            if (_instance == null)
            {
                _instance = new ObjectPool();
            }
            return _instance;
        }
    }
    private static void Init()
    {
        _pool = new Dictionary<string, Stack<GameObject>>();
        _poolContainer = new GameObject("PrefabPool");
        // The container is inactive, so anything pooled under it is hidden; the far position also
        // keeps it away from the scene origin.
        _poolContainer.transform.position = new Vector3(10000, 10000, 10000);
        _poolContainer.gameObject.SetActive(false);
        Object.DontDestroyOnLoad(_poolContainer);

        _uiPoolContainer = new GameObject("UiPrefabPool");
        RectTransform container = _uiPoolContainer.AddComponent<RectTransform>();
        _uiPoolContainer.gameObject.SetActive(false);
        container.anchoredPosition = new Vector3(10000, 10000, 0);
        container.sizeDelta = new Vector2(Screen.width, Screen.height);
        Object.DontDestroyOnLoad(_uiPoolContainer);

        _isRelease = false;
    }

    /// <summary>
    /// A popped object stays under the pool container until the caller reparents it. When the stack
    /// is empty or the path was never pooled, a fresh instance is made without any Lua binding;
    /// null when the prefab does not load.
    /// </summary>
    public GameObject OutPool(string prefabName)
    {
        GameObject obj = null;
        if (_pool.ContainsKey(prefabName))
        {
            if (_pool[prefabName].Count > 0)
            {
                obj = _pool[prefabName].Pop();
            }
            else
            {
                //预加载满了的情况
                GameObject prefab = BundleMgr.Instance.LoadPrefab(prefabName);
                obj = prefab == null ? null : GameObject.Instantiate(prefab);
            }
        }
        else
        {
            //预加载没有执行的情况
            GameObject prefab = BundleMgr.Instance.LoadPrefab(prefabName);
            obj = prefab == null ? null : GameObject.Instantiate(prefab);
        }
        return obj;
    }

    public LuaTable OutPool(string prefabName, string luaFile, LuaTable initParam)
    {
        // A Lua script is bound only when luaFile is given. Without one, null is returned even
        // though the object was taken from the pool.
        GameObject obj = OutPool(prefabName);
        if (obj == null)
        {
            _l.w(string.Format("预制体路径{0}加载为空", prefabName));
            return null;
        }
        LuaBehaviour lb=null;
        if (!string.IsNullOrEmpty(luaFile))
        {
            lb = obj.GetComponent<LuaBehaviour>();
            if (lb == null)
            {
                lb = obj.AddComponent<LuaBehaviour>();
            }
            lb.BindScript(luaFile, initParam);
        }
        if (_v.isNotNull(lb))
        {
            return lb.Evn;
        }
        return null;
    }

    public void EnterPool(string prefabName, GameObject obj, bool isUiObject = false)
    {
        if (_pool.ContainsKey(prefabName))
        {
            _pool[prefabName].Push(obj);
        }
        else
        {
            Stack<GameObject> temp = new Stack<GameObject>();
            temp.Push(obj);
            _pool.Add(prefabName, temp);
        }
        string[] prefabs = prefabName.Split('/');
        // The group name is the file stem, so "ui/Login.prefab" gives "Login". Prefabs with the
        // same stem in different folders share one group.
        string name = prefabs[prefabs.Length - 1].Split('.')[0];
        if (isUiObject)
        {
            Transform parentTransform = _uiPoolContainer.transform.Find(name);
            if (!parentTransform)
            {
                GameObject temp = new GameObject(name);
                RectTransform trans = temp.AddComponent<RectTransform>();
                trans.sizeDelta = new Vector2(Screen.width, Screen.height);
                temp.transform.SetParent(_uiPoolContainer.transform);
                obj.transform.SetParent(temp.transform);
            }
            else
            {
                obj.transform.SetParent(parentTransform.transform);
            }
        }
        else
        {
            Transform parentTransform = _poolContainer.transform.Find(name);
            if (!parentTransform)
            {
                GameObject temp = new GameObject(name);
                temp.transform.SetParent(_poolContainer.transform);
                obj.transform.SetParent(temp.transform);
            }
            else
            {
                obj.transform.SetParent(parentTransform.transform);
            }
        }
        // Resets the position inside the group. The object keeps its own active state, and the
        // inactive container hides it.
        obj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 预先生成game_object,存入对象池
    /// </summary>
    /// <param name="prefabName">物体名字</param>
    /// <param name="count">生成数量</param>
    public void PreCreate(string prefabName, string luaFile = "", LuaTable initParam = null, int count = 1, bool isUiObject = false)
    {
        if (count <= 0)
        {
            return;
        }
        // Tops the pool up rather than adding to it: with 2 pooled and count 5, three are created;
        // with 5 or more pooled, none are.
        if (_pool.ContainsKey(prefabName) && _pool[prefabName].Count >= count)
        {
            return;
        }
        int needCreate = count;
        if (_pool.ContainsKey(prefabName))
        {
            needCreate = count - _pool[prefabName].Count;
        }
        for (int i = 0; i < needCreate; ++i)
        {
            GameObject prefab = BundleMgr.Instance.LoadPrefab(prefabName);
            if (prefab == null)
            {
                _l.w(string.Format("预制体路径{0}加载为空", prefabName));
                // A missing prefab stops the loop, and objects already made stay in the pool.
                return;
            }
            GameObject obj = GameObject.Instantiate(prefab);
            if (!string.IsNullOrEmpty(luaFile))
            {
                LuaBehaviour lb = obj.GetComponent<LuaBehaviour>();
                if (lb == null)
                {
                    lb = obj.AddComponent<LuaBehaviour>();
                }
                lb.BindScript(luaFile, initParam);
            }
            EnterPool(prefabName, obj, isUiObject);
        }
    }

    public LuaTable PreCreatView(string prefabName, string luaFile, LuaTable initParam)
    {
        // When one with a script is on top of the pool, returns its Lua table without creating
        // another; new views always go into the UI pool.
        if (_pool.ContainsKey(prefabName) && _pool[prefabName].Count > 0 && _pool[prefabName].Peek().GetComponent<LuaBehaviour>())
        {
            _l.l("已存在页面，跳过预创建。{0}",prefabName);
            return _pool[prefabName].Peek().GetComponent<LuaBehaviour>().Evn;
        }
        // Unlike PreCreate, this loads the prefab before checking the script name, and it creates
        // at most one view per call.
        GameObject prefab = BundleMgr.Instance.LoadPrefab(prefabName);
        if (prefab == null)
        {
            _l.e("预制体路径{0}加载为空",prefabName);
            return null;
        }
        if (string.IsNullOrEmpty(luaFile))
        {
            _l.e("预创建{0}界面需要传入lua脚本参数", prefabName);
            return null;
        }
        GameObject obj = GameObject.Instantiate(prefab);

        LuaBehaviour lb = obj.GetComponent<LuaBehaviour>();
        if (lb == null)
        {
            lb = obj.AddComponent<LuaBehaviour>();
        }
        lb.BindScript(luaFile, initParam);
        if (_v.isNotNull(lb))
        {
            EnterPool(prefabName, obj, true);
            return lb.Evn;
        }
        return null;
    }

    /// <summary>
    /// 释放全部
    /// </summary>
    public void ReleaseAll()
    {
        foreach (KeyValuePair<string, Stack<GameObject>> kvs in _pool)
        {
            Stack<GameObject> stack = kvs.Value;
            while (stack.Count > 0)
            {
                GameObject temp = stack.Pop();
                // Pooled objects destroyed elsewhere compare equal to null and are skipped.
                if (temp != null)
                {
                    GameObject.Destroy(temp);
                }
            }
            stack.Clear();
        }
        // _pool stays null after this until the next Instance access rebuilds it.
        _pool.Clear();
        _pool = null;
        if (_poolContainer)
        {
            GameObject.Destroy(_poolContainer);
        }
        if (_uiPoolContainer)
        {
            GameObject.Destroy(_uiPoolContainer);
        }
        _isRelease = true;
    }


}
