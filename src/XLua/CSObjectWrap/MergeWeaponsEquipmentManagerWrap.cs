#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CSharpFunctionDelegate;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using XLua;
using System.Collections.Generic;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class MergeWeaponsEquipmentManagerWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(MergeWeapons.EquipmentManager);
			Utils.BeginObjectRegister(type, L, translator, 0, 37, 8, 7);
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterMergeEvent", _m_RegisterMergeEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterMergeEvent", _m_UnRegisterMergeEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterMoveEvent", _m_RegisterMoveEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterMoveEvent", _m_UnRegisterMoveEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterSwitchPosEvent", _m_RegisterSwitchPosEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterSwitchPosEvent", _m_UnRegisterSwitchPosEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterDragBeginEvent", _m_RegisterDragBeginEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterDragBeginEvent", _m_UnRegisterDragBeginEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterDragEndEvent", _m_RegisterDragEndEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterDragEndEvent", _m_UnRegisterDragEndEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterClickChestWeaponEvent", _m_RegisterClickChestWeaponEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterClickChestWeaponEvent", _m_UnRegisterClickChestWeaponEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetMergePanel", _m_SetMergePanel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetMergeAreaPosition", _m_SetMergeAreaPosition);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnClickChestWeapon", _m_OnClickChestWeapon);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ClearAllEquipments", _m_ClearAllEquipments);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ClearAllChest", _m_ClearAllChest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateChestWeapon", _m_CreateChestWeapon);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveChestWeapon", _m_RemoveChestWeapon);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateNewEquipment", _m_CreateNewEquipment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "MergeEquipment", _m_MergeEquipment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SwitchEquipmentPos", _m_SwitchEquipmentPos);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "TryMoveEquipment", _m_TryMoveEquipment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "MoveEquipment", _m_MoveEquipment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoMergeEquipment", _m_DoMergeEquipment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveEquipment", _m_RemoveEquipment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeginDragEquipment", _m_OnBeginDragEquipment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnEndDragEquipment", _m_OnEndDragEquipment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayWeaponGoldRewardEfx", _m_PlayWeaponGoldRewardEfx);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayWeaponGoldRewardEfxEnumerator", _m_PlayWeaponGoldRewardEfxEnumerator);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnMergeEvent", _e_OnMergeEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnMoveEvent", _e_OnMoveEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnSwitchPosEvent", _e_OnSwitchPosEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDragBeginEvent", _e_OnDragBeginEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDragEndEvent", _e_OnDragEndEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnClickChestWeaponEvent", _e_OnClickChestWeaponEvent);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "MaxEquipmentLevel", _g_get_MaxEquipmentLevel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurrentDragEquipment", _g_get_CurrentDragEquipment);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "weaponConfigrationData", _g_get_weaponConfigrationData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mergePanel", _g_get_mergePanel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EquipmentPool", _g_get_EquipmentPool);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mergeAnimOffsetX", _g_get_mergeAnimOffsetX);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "moveAnimTime", _g_get_moveAnimTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "moveAnimScale", _g_get_moveAnimScale);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurrentDragEquipment", _s_set_CurrentDragEquipment);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "weaponConfigrationData", _s_set_weaponConfigrationData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mergePanel", _s_set_mergePanel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EquipmentPool", _s_set_EquipmentPool);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mergeAnimOffsetX", _s_set_mergeAnimOffsetX);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "moveAnimTime", _s_set_moveAnimTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "moveAnimScale", _s_set_moveAnimScale);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
			
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					MergeWeapons.EquipmentManager gen_ret = new MergeWeapons.EquipmentManager();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.EquipmentManager constructor!");
            
        }
        
		
        
		
        
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Init(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                int _maxEquipmentLevel = LuaAPI.xlua_tointeger(L, 2);
            
                gen_to_be_invoked.Init( _maxEquipmentLevel );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterMergeEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnMergeHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnMergeHandler>(L, 2);
            
                gen_to_be_invoked.RegisterMergeEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterMergeEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnMergeHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnMergeHandler>(L, 2);
            
                gen_to_be_invoked.UnRegisterMergeEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterMoveEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnMoveHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnMoveHandler>(L, 2);
            
                gen_to_be_invoked.RegisterMoveEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterMoveEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnMoveHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnMoveHandler>(L, 2);
            
                gen_to_be_invoked.UnRegisterMoveEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterSwitchPosEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnSwtichPosHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnSwtichPosHandler>(L, 2);
            
                gen_to_be_invoked.RegisterSwitchPosEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterSwitchPosEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnSwtichPosHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnSwtichPosHandler>(L, 2);
            
                gen_to_be_invoked.UnRegisterSwitchPosEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterDragBeginEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnDragBeginHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnDragBeginHandler>(L, 2);
            
                gen_to_be_invoked.RegisterDragBeginEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterDragBeginEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnDragBeginHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnDragBeginHandler>(L, 2);
            
                gen_to_be_invoked.UnRegisterDragBeginEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterDragEndEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnDragEndHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnDragEndHandler>(L, 2);
            
                gen_to_be_invoked.RegisterDragEndEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterDragEndEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnDragEndHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnDragEndHandler>(L, 2);
            
                gen_to_be_invoked.UnRegisterDragEndEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterClickChestWeaponEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnClickChestWeaponHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnClickChestWeaponHandler>(L, 2);
            
                gen_to_be_invoked.RegisterClickChestWeaponEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterClickChestWeaponEvent(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnClickChestWeaponHandler _h = translator.GetDelegate<MergeWeapons.EquipmentManager.OnClickChestWeaponHandler>(L, 2);
            
                gen_to_be_invoked.UnRegisterClickChestWeaponEvent( _h );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetMergePanel(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.MergePanel _panel = (MergeWeapons.MergePanel)translator.GetObject(L, 2, typeof(MergeWeapons.MergePanel));
            
                gen_to_be_invoked.SetMergePanel( _panel );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetMergeAreaPosition(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                System.Collections.Generic.List<UnityEngine.Vector2> _posList = (System.Collections.Generic.List<UnityEngine.Vector2>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Vector2>));
            
                gen_to_be_invoked.SetMergeAreaPosition( _posList );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnClickChestWeapon(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.ChestWeapon _weapon = (MergeWeapons.ChestWeapon)translator.GetObject(L, 2, typeof(MergeWeapons.ChestWeapon));
            
                gen_to_be_invoked.OnClickChestWeapon( _weapon );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ClearAllEquipments(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
            
                gen_to_be_invoked.ClearAllEquipments(  );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ClearAllChest(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
            
                gen_to_be_invoked.ClearAllChest(  );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CreateChestWeapon(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                int _areaIndex = LuaAPI.xlua_tointeger(L, 2);
                
                    UnityEngine.GameObject gen_ret = gen_to_be_invoked.CreateChestWeapon( _areaIndex );
                    translator.Push(L, gen_ret);
                    
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RemoveChestWeapon(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                int _areaIndex = LuaAPI.xlua_tointeger(L, 2);
            
                gen_to_be_invoked.RemoveChestWeapon( _areaIndex );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CreateNewEquipment(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                int _equipmentLevel = LuaAPI.xlua_tointeger(L, 2);
                int _areaIndex = LuaAPI.xlua_tointeger(L, 3);
                string _goldRewardStr = LuaAPI.lua_tostring(L, 4);
                bool _showCreateEfx = LuaAPI.lua_toboolean(L, 5);
                bool _isBuy = LuaAPI.lua_toboolean(L, 6);
                
                    MergeWeapons.BaseEquipment gen_ret = gen_to_be_invoked.CreateNewEquipment( _equipmentLevel, _areaIndex, _goldRewardStr, _showCreateEfx, _isBuy );
                    translator.Push(L, gen_ret);
                    
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_MergeEquipment(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                int _equipmentLevel = LuaAPI.xlua_tointeger(L, 2);
                MergeWeapons.BaseEquipment _source = (MergeWeapons.BaseEquipment)translator.GetObject(L, 3, typeof(MergeWeapons.BaseEquipment));
                MergeWeapons.BaseEquipment _target = (MergeWeapons.BaseEquipment)translator.GetObject(L, 4, typeof(MergeWeapons.BaseEquipment));
                UnityEngine.Vector2 _placePos;translator.Get(L, 5, out _placePos);
                bool _mergeByAuto = LuaAPI.lua_toboolean(L, 6);
                
                    bool gen_ret = gen_to_be_invoked.MergeEquipment( _equipmentLevel, _source, _target, _placePos, _mergeByAuto );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SwitchEquipmentPos(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)) 
                {
                    int _sId = LuaAPI.xlua_tointeger(L, 2);
                    int _tId = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.SwitchEquipmentPos( _sId, _tId );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<MergeWeapons.BaseEquipment>(L, 2)&& translator.Assignable<MergeWeapons.BaseEquipment>(L, 3))
                {
                    MergeWeapons.BaseEquipment _sEquipment = (MergeWeapons.BaseEquipment)translator.GetObject(L, 2, typeof(MergeWeapons.BaseEquipment));
                    MergeWeapons.BaseEquipment _tEquipment = (MergeWeapons.BaseEquipment)translator.GetObject(L, 3, typeof(MergeWeapons.BaseEquipment));
                    
                    gen_to_be_invoked.SwitchEquipmentPos( _sEquipment, _tEquipment );
                    
                    
                    
                    return 0;
                }
                
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.EquipmentManager.SwitchEquipmentPos!");
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_TryMoveEquipment(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.BaseEquipment _source = (MergeWeapons.BaseEquipment)translator.GetObject(L, 2, typeof(MergeWeapons.BaseEquipment));
                int _placeId = LuaAPI.xlua_tointeger(L, 3);
            
                gen_to_be_invoked.TryMoveEquipment( _source, _placeId );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_MoveEquipment(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                int _sPlaceId = LuaAPI.xlua_tointeger(L, 2);
                int _targetPlaceId = LuaAPI.xlua_tointeger(L, 3);
            
                gen_to_be_invoked.MoveEquipment( _sPlaceId, _targetPlaceId );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoMergeEquipment(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                int _oldPos = LuaAPI.xlua_tointeger(L, 2);
                int _newPos = LuaAPI.xlua_tointeger(L, 3);
                int _newLevel = LuaAPI.xlua_tointeger(L, 4);
                string _goldRewardStr = LuaAPI.lua_tostring(L, 5);
                System.Action _onCompleted = translator.GetDelegate<System.Action>(L, 6);
                
                gen_to_be_invoked.DoMergeEquipment( _oldPos, _newPos, _newLevel, _goldRewardStr, _onCompleted );
                
                
                
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RemoveEquipment(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                int _placeId = LuaAPI.xlua_tointeger(L, 2);
            
                gen_to_be_invoked.RemoveEquipment( _placeId );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnBeginDragEquipment(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.BaseEquipment _equipment = (MergeWeapons.BaseEquipment)translator.GetObject(L, 2, typeof(MergeWeapons.BaseEquipment));
            
                gen_to_be_invoked.OnBeginDragEquipment( _equipment );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnEndDragEquipment(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.BaseEquipment _equipment = (MergeWeapons.BaseEquipment)translator.GetObject(L, 2, typeof(MergeWeapons.BaseEquipment));
                UnityEngine.GameObject _colliderGo = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
            
                gen_to_be_invoked.OnEndDragEquipment( _equipment, _colliderGo );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_PlayWeaponGoldRewardEfx(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
            
                gen_to_be_invoked.PlayWeaponGoldRewardEfx(  );
            
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_PlayWeaponGoldRewardEfxEnumerator(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                
                    System.Collections.IEnumerator gen_ret = gen_to_be_invoked.PlayWeaponGoldRewardEfxEnumerator(  );
                    translator.PushAny(L, gen_ret);
                    
            

            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MaxEquipmentLevel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.MaxEquipmentLevel);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_CurrentDragEquipment(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.CurrentDragEquipment);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_weaponConfigrationData(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.weaponConfigrationData);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mergePanel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.mergePanel);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_EquipmentPool(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.EquipmentPool);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mergeAnimOffsetX(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.mergeAnimOffsetX);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_moveAnimTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.moveAnimTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_moveAnimScale(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.moveAnimScale);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_CurrentDragEquipment(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.CurrentDragEquipment = (MergeWeapons.BaseEquipment)translator.GetObject(L, 2, typeof(MergeWeapons.BaseEquipment));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_weaponConfigrationData(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.weaponConfigrationData = (MergeWeapons.WeaponConfigurationData)translator.GetObject(L, 2, typeof(MergeWeapons.WeaponConfigurationData));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mergePanel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.mergePanel = (MergeWeapons.MergePanel)translator.GetObject(L, 2, typeof(MergeWeapons.MergePanel));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_EquipmentPool(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EquipmentPool = (PathologicalGames.SpawnPool)translator.GetObject(L, 2, typeof(PathologicalGames.SpawnPool));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mergeAnimOffsetX(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.mergeAnimOffsetX = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_moveAnimTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.moveAnimTime = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_moveAnimScale(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.moveAnimScale = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
        
        
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnMergeEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
				int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnMergeHandler gen_delegate = translator.GetDelegate<MergeWeapons.EquipmentManager.OnMergeHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.EquipmentManager.OnMergeHandler!");
                }
				if(gen_param_count == 3)
                {
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnMergeEvent += gen_delegate;
                        return 0;
                    }
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnMergeEvent -= gen_delegate;
                        return 0;
                    } 
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.EquipmentManager.OnMergeEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnMoveEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
				int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnMoveHandler gen_delegate = translator.GetDelegate<MergeWeapons.EquipmentManager.OnMoveHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.EquipmentManager.OnMoveHandler!");
                }
				if(gen_param_count == 3)
                {
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnMoveEvent += gen_delegate;
                        return 0;
                    }
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnMoveEvent -= gen_delegate;
                        return 0;
                    } 
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.EquipmentManager.OnMoveEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnSwitchPosEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
				int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnSwtichPosHandler gen_delegate = translator.GetDelegate<MergeWeapons.EquipmentManager.OnSwtichPosHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.EquipmentManager.OnSwtichPosHandler!");
                }
				if(gen_param_count == 3)
                {
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnSwitchPosEvent += gen_delegate;
                        return 0;
                    }
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnSwitchPosEvent -= gen_delegate;
                        return 0;
                    } 
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.EquipmentManager.OnSwitchPosEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnDragBeginEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
				int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnDragBeginHandler gen_delegate = translator.GetDelegate<MergeWeapons.EquipmentManager.OnDragBeginHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.EquipmentManager.OnDragBeginHandler!");
                }
				if(gen_param_count == 3)
                {
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnDragBeginEvent += gen_delegate;
                        return 0;
                    }
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnDragBeginEvent -= gen_delegate;
                        return 0;
                    } 
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.EquipmentManager.OnDragBeginEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnDragEndEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
				int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnDragEndHandler gen_delegate = translator.GetDelegate<MergeWeapons.EquipmentManager.OnDragEndHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.EquipmentManager.OnDragEndHandler!");
                }
				if(gen_param_count == 3)
                {
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnDragEndEvent += gen_delegate;
                        return 0;
                    }
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnDragEndEvent -= gen_delegate;
                        return 0;
                    } 
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.EquipmentManager.OnDragEndEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnClickChestWeaponEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
				int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.EquipmentManager gen_to_be_invoked = (MergeWeapons.EquipmentManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.EquipmentManager.OnClickChestWeaponHandler gen_delegate = translator.GetDelegate<MergeWeapons.EquipmentManager.OnClickChestWeaponHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.EquipmentManager.OnClickChestWeaponHandler!");
                }
				if(gen_param_count == 3)
                {
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnClickChestWeaponEvent += gen_delegate;
                        return 0;
                    }
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnClickChestWeaponEvent -= gen_delegate;
                        return 0;
                    } 
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.EquipmentManager.OnClickChestWeaponEvent!");
            return 0;
        }
    }
}
