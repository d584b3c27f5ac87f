/*
 * Runs the Lua functions assigned to this component from Unity's Update, FixedUpdate and
 * LateUpdate. Any field that is unset is skipped in every frame.
 */
using UnityEngine;
using XLua;

public class UpdateListener : MonoBehaviour
{
    public LuaFunction luaUpdate;
    public LuaFunction luaFixedUpdate;
    public LuaFunction luaLateUpdate;

    void Start()
    {

    }

    void Update()
    {
        if (null != luaUpdate)
        {
            luaUpdate.Call();
        }
    }

    void FixedUpdate()
    {
        if (null != luaFixedUpdate)
        {
            luaFixedUpdate.Call();
        }
    }

    void LateUpdate()
    {
        if (null != luaLateUpdate)
        {
            luaLateUpdate.Call();
        }
    }
}
