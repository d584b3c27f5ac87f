/*
 * Forwards each string passed to onAnimEvent to the Lua callback held in animEventFun.
 */
using UnityEngine;
using XLua;
/// <summary>
/// 客户端特效事件监听器
/// </summary>
[DisallowMultipleComponent]
public class AnimEventListener : MonoBehaviour
{
    public LuaFunction animEventFun;
    private void onAnimEvent(string aniStr)
    {
        animEventFun.Call(aniStr);
    }


}
