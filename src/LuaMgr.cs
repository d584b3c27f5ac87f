/*
 * Owns the single XLua environment for the app: it creates the environment, resolves require paths
 * to script files through FileUtils, and calls into Lua. Init must run first. It creates or reuses
 * a persistent LuaSvrProxy GameObject and hands its LuaSvrGameObject the tick and onLuaDestroy
 * callbacks; that component also hosts coroutines for other managers. IS_LUA_DISPOSE is the static
 * flag that tick and scheduler coroutines read to stop work once teardown begins.
 */
using UnityEngine;
using XLua;
using System;

public class LuaMgr
{
    /// <summary>
    /// Starts true so tick does nothing before Init; Init clears it and Dispose sets it again.
    /// </summary>
    static internal bool IS_LUA_DISPOSE = true;
    LuaEnv luaenv;
    private static LuaMgr s_instance = null;
    private LuaMgr()
    {

    }

    public static LuaMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new LuaMgr();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Marks the environment to be disposed on the next Dispose, drops the Lua callback and
    /// destroys the proxy object.
    /// </summary>
    public void DisposeLua()
    {
        needDisposeEnv = true;
        csharpCallLuaHandle = null;
        UnityEngine.Object.Destroy(go);
    }

    public void Dispose()
    {
        _l.l("destroy in luaMgr");
        // Set before the GameMgr teardown so scheduler loops and tick stop calling into Lua.
        IS_LUA_DISPOSE = true;
        GameMgr.Instance.Dispose();
        // Runs a final Tick before disposal. The environment itself is disposed only after
        // DisposeLua has set needDisposeEnv, and disposal errors are caught.
        luaenv.Tick();
        try
        {
            if (needDisposeEnv)
            {
                luaenv.Dispose();
            }
        }
        catch (System.Exception e)
        {
            _l.e(e);
        }

        // Clearing the singleton makes the next Instance access create a fresh LuaMgr, which then
        // needs Init again.
        if (s_instance != null)
        {
            s_instance = null;
        }
    }

    public LuaEnv Env
    {
        get
        {
            return luaenv;
        }
    }

    public void Init()
    {
        IS_LUA_DISPOSE = false;
        needDisposeEnv = false;
        luaenv = new LuaEnv();
        // The loader is added before loadMain so that require "main" and its dependencies resolve
        // through luaLoader.
        luaenv.AddLoader(luaLoader);
        go = GameObject.Find("LuaSvrProxy");
        // An existing proxy is reused; either way its callbacks now go to this instance.
        if (!go)
        {
            go = new GameObject("LuaSvrProxy");
            UnityEngine.Object.DontDestroyOnLoad(go);
            go.AddComponent<LuaSvrGameObject>();
        }
        lgo = go.GetComponent<LuaSvrGameObject>();
        lgo.onUpdate = tick;
        lgo.onDestroy = onLuaDestroy;
        loadMain();
        _l.w("\n===================================== app init begin ======================================");
        // Runs the global appInit, defined by the loaded scripts, with an empty string.
        getGlobalFun("appInit")("");
        _l.w("====================================== app init end ======================================\n");
    }
    internal float lastGCTime = 0;
    internal const float GCInterval = 2;

    private GameObject go;
    private LuaSvrGameObject lgo;

    private bool needDisposeEnv;


    public void loadMain()
    {
        luaenv.DoString("require \"main\"");
        csharpCallLuaHandle = getGlobalTableFun("CSCallLuaFun");
    }

    [BlackList]
    public byte[] luaLoader(ref string filepath)
    {
        // Module names use dots, so "ui.login" becomes "ui/login.lua".
        string fileName = filepath.Replace(".", "/") + ".lua";

        bool isModuleScript = false;
        var path = FileUtils.Instance.GetLuaFullPath(fileName, ref isModuleScript);
        // A path that FileUtils does not mark as a module script yields an empty chunk rather than
        // null, whereas a failed cache read returns null.
        if (!isModuleScript)
        {
            _l.e("加载lua文件错误:" + filepath);
            return new byte[0];
        }
        var data = FileUtils.Instance.GetCacheLuaFile(filepath, path);
        if (data == null)
        {
            _l.e("加载lua文件错误:" + filepath);
        }
        return data;
    }

    private void onLuaDestroy()
    {
        Dispose();
    }

    void tick()
    {
        if (IS_LUA_DISPOSE)
            return;
        // Lua Tick runs at most once every GCInterval (2 s) of game time: with lastGCTime at 0, it
        // first runs once Time.time passes 2.
        if (Time.time - lastGCTime > GCInterval)
        {
            luaenv.Tick();
            lastGCTime = Time.time;
        }
        // NotifyCenter ticks on every update while Lua is live.
        NotifyCenter.Instance.Tick();
    }

    public Action<string> getGlobalFun(string funName)
    {
        if (luaenv == null)
        {
            return null;
        }
        return luaenv.Global.Get<Action<string>>(funName);
    }

    public Action<LuaTable> getGlobalTableFun(string funName)
    {
        if (luaenv == null)
        {
            return null;
        }
        return luaenv.Global.Get<Action<LuaTable>>(funName);
    }

    public void StartCoroutine(System.Collections.IEnumerator handle)
    {
        lgo.StartCoroutine(handle);
    }

    public void StopCoroutine(System.Collections.IEnumerator handle)
    {
        lgo.StopCoroutine(handle);
    }

    public void StopCoroutine(string handle)
    {
        lgo.StopCoroutine(handle);
    }

    public GameObject getObj()
    {
        return go;
    }

    Action<LuaTable> csharpCallLuaHandle;
    public void Call2Lua(string funName, LuaTable data)
    {
        // The function name travels inside the table under funName. The table is modified even
        // when no CSCallLuaFun was found.
        data.Set<string, string>("funName", funName);

        if (_v.isNotNull(csharpCallLuaHandle))
        {
            csharpCallLuaHandle(data);
        }
    }
}
