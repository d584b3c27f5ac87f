/*
 * Registration starts from ObjectTranslator: its static field creates an
 * XLua_Gen_Initer_Register__, whose static constructor adds Init to LuaEnv's initers, and Init
 * then runs for each LuaEnv created afterwards.
 */
using System;
using System.Collections.Generic;
using XLua;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Registers the generated wrappers (each loaded on the type's first use) and the interface bridges
    /// with every new LuaEnv. Types without a wrapper are reached by reflection.
    /// </summary>
    public class XLua_Gen_Initer_Register__
    {
        static void wrapInit0(LuaEnv luaenv, ObjectTranslator translator)
        {
            translator.DelayWrapLoader(typeof(Md5Util), Md5UtilWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaDebugTool), LuaDebugToolWrap.__Register);
            translator.DelayWrapLoader(typeof(MergeWeapons.BattleManager), MergeWeaponsBattleManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(MergeWeapons.EquipmentManager), MergeWeaponsEquipmentManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(MergeWeapons.MonsterManager), MergeWeaponsMonsterManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(OutlineEx), OutlineExWrap.__Register);
            translator.DelayWrapLoader(typeof(MergeWeapons.TutorialManager), MergeWeaponsTutorialManagerWrap.__Register);
        }
        
        static void Init(LuaEnv luaenv, ObjectTranslator translator)
        {
            wrapInit0(luaenv, translator);
            
            // Lets a Lua table be passed where C# expects LuaScriptItf, through the generated
            // bridge.
            translator.AddInterfaceBridgeCreator(typeof(LuaScriptItf), LuaScriptItfBridge.__Create);
        }
        
        static XLua_Gen_Initer_Register__()
        {
            XLua.LuaEnv.AddIniter(Init);
        }
    }
}

namespace XLua
{
    public partial class ObjectTranslator
    {
        /// <summary>
        /// Exists only so that creating it runs the static constructor that adds Init.
        /// </summary>
        static XLua.CSObjectWrap.XLua_Gen_Initer_Register__ s_gen_reg_dumb_obj = new XLua.CSObjectWrap.XLua_Gen_Initer_Register__();
    }
}
