using System.Text;
using UnityEngine;
using XLua;

/// <summary>
/// Binds a Lua script to its game object. The script runs in its own environment table (Evn, whose
/// missing names fall back to the Lua globals) holding gameObject and transform; the object's life
/// cycle calls the script's start/restart, update, lateUpdate, ondestroy and onAnimEvent, each with
/// Evn as self, when the script defines them. A first bind starts the script at the object's Start;
/// binding the same script again restarts it with the new initParam.
/// </summary>
public class LuaBehaviour : MonoBehaviour
{
    private string luaFile;
    private LuaTable initParam;
    private LuaScriptItf script;
    private bool startRan, started, hasUpdate, hasLateUpdate, hasDestroy, hasAnimEvent;

    public LuaTable Evn { get; private set; }

    public void BindScript(string luaFile, LuaTable initParam)
    {
        this.initParam = initParam;
        if (Evn != null && this.luaFile == luaFile)
        {
            if (started && Has("restart"))
            {
                script.restart(initParam);
            }
            return;
        }
        this.luaFile = luaFile;
        started = false;
        LuaEnv env = LuaMgr.Instance.Env;
        string name = luaFile;
        byte[] code = LuaMgr.Instance.luaLoader(ref name);
        Evn = (LuaTable)env.DoString("return setmetatable({}, {__index = _G})")[0];
        Evn.Set("gameObject", gameObject);
        Evn.Set("transform", transform);
        env.DoString(Encoding.UTF8.GetString(code), luaFile, Evn);
        script = Evn.Cast<LuaScriptItf>();
        hasUpdate = Has("update");
        hasLateUpdate = Has("lateUpdate");
        hasDestroy = Has("ondestroy");
        hasAnimEvent = Has("onAnimEvent");
        if (startRan)
        {
            Begin();
        }
    }

    private bool Has(string fun)
    {
        return Evn.Get<LuaFunction>(fun) != null;
    }

    private bool Live
    {
        get { return script != null && !LuaMgr.IS_LUA_DISPOSE; }
    }

    void Start()
    {
        startRan = true;
        Begin();
    }

    private void Begin()
    {
        if (Live && !started)
        {
            started = true;
            if (Has("start"))
            {
                script.start(initParam);
            }
        }
    }

    void Update()
    {
        if (Live && started && hasUpdate)
        {
            script.update();
        }
    }

    void LateUpdate()
    {
        if (Live && started && hasLateUpdate)
        {
            script.lateUpdate();
        }
    }

    void OnDestroy()
    {
        if (Live && hasDestroy)
        {
            script.ondestroy();
        }
    }

    /// <summary>Called by name from animation events.</summary>
    void onAnimEvent(string param)
    {
        if (Live && hasAnimEvent)
        {
            script.onAnimEvent(param);
        }
    }
}
