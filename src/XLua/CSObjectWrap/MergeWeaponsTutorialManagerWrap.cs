#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CSharpFunctionDelegate;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using System;
using XLua;
using MergeWeapons;

namespace XLua.CSObjectWrap
{
    public class MergeWeaponsTutorialManagerWrap
    {
		public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(MergeWeapons.TutorialManager);
			Utils.BeginObjectRegister(type, L, translator, 0, 23, 2, 2, -1);
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterCloseAllViewEvent", _m_RegisterCloseAllViewEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterCloseAllViewEvent", _m_UnRegisterCloseAllViewEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterTutorialExitEvent", _m_RegisterTutorialExitEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterTutorialExitEvent", _m_UnRegisterTutorialExitEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterStageExitEvent", _m_RegisterStageExitEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterStageExitEvent", _m_UnRegisterStageExitEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsPlayering", _m_IsPlayering);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetTutorialProgress", _m_GetTutorialProgress);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartTutorial", _m_StartTutorial);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StopTutorial", _m_StopTutorial);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "JumpStage", _m_JumpStage);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "NextStage", _m_NextStage);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PrevStage", _m_PrevStage);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnTutorialEnter", _m_OnTutorialEnter);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnTutorialPlay", _m_OnTutorialPlay);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnTutorialExit", _m_OnTutorialExit);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStageEnter", _m_OnStageEnter);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStagePlay", _m_OnStagePlay);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStageExit", _m_OnStageExit);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStageExitCloseAllView", _m_OnStageExitCloseAllView);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnCloseAllViewEvent", _e_OnCloseAllViewEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnTutorialExitEvent", _e_OnTutorialExitEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStageExitEvent", _e_OnStageExitEvent);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "TutorialUIContainer", _g_get_TutorialUIContainer);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "tutorialMasterManager", _g_get_tutorialMasterManager);
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "TutorialUIContainer", _s_set_TutorialUIContainer);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "tutorialMasterManager", _s_set_tutorialMasterManager);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Instance", _g_get_Instance);
            
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Instance", _s_set_Instance);
			
			Utils.EndClassRegister(type, L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					MergeWeapons.TutorialManager gen_ret = new MergeWeapons.TutorialManager();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.TutorialManager constructor!");
            
        }
        
		
        
		
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterCloseAllViewEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCloseAllView _Callback = translator.GetDelegate<MergeWeapons.TutorialManager.OnCloseAllView>(L, 2);
                
                    gen_to_be_invoked.RegisterCloseAllViewEvent( _Callback );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterCloseAllViewEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCloseAllView _Callback = translator.GetDelegate<MergeWeapons.TutorialManager.OnCloseAllView>(L, 2);
                
                    gen_to_be_invoked.UnRegisterCloseAllViewEvent( _Callback );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterTutorialExitEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCurrentTutorialExit _Callback = translator.GetDelegate<MergeWeapons.TutorialManager.OnCurrentTutorialExit>(L, 2);
                
                    gen_to_be_invoked.RegisterTutorialExitEvent( _Callback );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterTutorialExitEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCurrentTutorialExit _Callback = translator.GetDelegate<MergeWeapons.TutorialManager.OnCurrentTutorialExit>(L, 2);
                
                    gen_to_be_invoked.UnRegisterTutorialExitEvent( _Callback );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterStageExitEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCurrentStageExit _Callback = translator.GetDelegate<MergeWeapons.TutorialManager.OnCurrentStageExit>(L, 2);
                
                    gen_to_be_invoked.RegisterStageExitEvent( _Callback );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterStageExitEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCurrentStageExit _Callback = translator.GetDelegate<MergeWeapons.TutorialManager.OnCurrentStageExit>(L, 2);
                
                    gen_to_be_invoked.UnRegisterStageExitEvent( _Callback );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_IsPlayering(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                
                    bool gen_ret = gen_to_be_invoked.IsPlayering(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                
                
                
			    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetTutorialProgress(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                
                    float gen_ret = gen_to_be_invoked.GetTutorialProgress(  );
                    LuaAPI.lua_pushnumber(L, gen_ret);
                
                
                
			    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_StartTutorial(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER))
                {
                    int _tutorialId = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.StartTutorial( _tutorialId );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER))
                {
                    int _tutorialId = LuaAPI.xlua_tointeger(L, 2);
                    int _stageId = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.StartTutorial( _tutorialId, _stageId );
                    
                    
                    
                    return 0;
                }
                
			}
			catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.TutorialManager.StartTutorial!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_StopTutorial(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.StopTutorial(  );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_JumpStage(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                int _stageId = LuaAPI.xlua_tointeger(L, 2);
                
                    gen_to_be_invoked.JumpStage( _stageId );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_NextStage(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.NextStage(  );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_PrevStage(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.PrevStage(  );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnTutorialEnter(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                HardCodeLab.TutorialMaster.Tutorial _tutorial = (HardCodeLab.TutorialMaster.Tutorial)translator.GetObject(L, 2, typeof(HardCodeLab.TutorialMaster.Tutorial));
                
                    gen_to_be_invoked.OnTutorialEnter( _tutorial );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnTutorialPlay(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                HardCodeLab.TutorialMaster.Tutorial _tutorial = (HardCodeLab.TutorialMaster.Tutorial)translator.GetObject(L, 2, typeof(HardCodeLab.TutorialMaster.Tutorial));
                
                    gen_to_be_invoked.OnTutorialPlay( _tutorial );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnTutorialExit(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                HardCodeLab.TutorialMaster.Tutorial _tutorial = (HardCodeLab.TutorialMaster.Tutorial)translator.GetObject(L, 2, typeof(HardCodeLab.TutorialMaster.Tutorial));
                
                    gen_to_be_invoked.OnTutorialExit( _tutorial );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnStageEnter(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                HardCodeLab.TutorialMaster.Stage _stage = (HardCodeLab.TutorialMaster.Stage)translator.GetObject(L, 2, typeof(HardCodeLab.TutorialMaster.Stage));
                
                    gen_to_be_invoked.OnStageEnter( _stage );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnStagePlay(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                HardCodeLab.TutorialMaster.Stage _stage = (HardCodeLab.TutorialMaster.Stage)translator.GetObject(L, 2, typeof(HardCodeLab.TutorialMaster.Stage));
                
                    gen_to_be_invoked.OnStagePlay( _stage );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnStageExit(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                HardCodeLab.TutorialMaster.Stage _stage = (HardCodeLab.TutorialMaster.Stage)translator.GetObject(L, 2, typeof(HardCodeLab.TutorialMaster.Stage));
                
                    gen_to_be_invoked.OnStageExit( _stage );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnStageExitCloseAllView(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                HardCodeLab.TutorialMaster.Stage _stage = (HardCodeLab.TutorialMaster.Stage)translator.GetObject(L, 2, typeof(HardCodeLab.TutorialMaster.Stage));
                
                    gen_to_be_invoked.OnStageExitCloseAllView( _stage );
                
                
                
			    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Instance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			
                    translator.Push(L, MergeWeapons.TutorialManager.Instance);
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_TutorialUIContainer(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TutorialUIContainer);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_tutorialMasterManager(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.tutorialMasterManager);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
        
		
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Instance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    MergeWeapons.TutorialManager.Instance = (MergeWeapons.TutorialManager)translator.GetObject(L, 1, typeof(MergeWeapons.TutorialManager));
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_TutorialUIContainer(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TutorialUIContainer = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_tutorialMasterManager(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.tutorialMasterManager = (HardCodeLab.TutorialMaster.TutorialMasterManager)translator.GetObject(L, 2, typeof(HardCodeLab.TutorialMaster.TutorialMasterManager));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
		
		
		
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnCloseAllViewEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCloseAllView gen_delegate = translator.GetDelegate<MergeWeapons.TutorialManager.OnCloseAllView>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.TutorialManager.OnCloseAllView!");
                }
                
                if (gen_param_count == 3) 
                {
                    if (LuaAPI.xlua_is_eq_str(L, 2, "+")) 
                    {
                        gen_to_be_invoked.OnCloseAllViewEvent += gen_delegate;
                        return 0;
                    } 
                    if (LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnCloseAllViewEvent -= gen_delegate;
                        return 0;
                    } 
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.TutorialManager.OnCloseAllViewEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnTutorialExitEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCurrentTutorialExit gen_delegate = translator.GetDelegate<MergeWeapons.TutorialManager.OnCurrentTutorialExit>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.TutorialManager.OnCurrentTutorialExit!");
                }
                
                if (gen_param_count == 3) 
                {
                    if (LuaAPI.xlua_is_eq_str(L, 2, "+")) 
                    {
                        gen_to_be_invoked.OnTutorialExitEvent += gen_delegate;
                        return 0;
                    } 
                    if (LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnTutorialExitEvent -= gen_delegate;
                        return 0;
                    } 
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.TutorialManager.OnTutorialExitEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnStageExitEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    int gen_param_count = LuaAPI.lua_gettop(L);
                MergeWeapons.TutorialManager gen_to_be_invoked = (MergeWeapons.TutorialManager)translator.FastGetCSObj(L, 1);
                MergeWeapons.TutorialManager.OnCurrentStageExit gen_delegate = translator.GetDelegate<MergeWeapons.TutorialManager.OnCurrentStageExit>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.TutorialManager.OnCurrentStageExit!");
                }
                
                if (gen_param_count == 3) 
                {
                    if (LuaAPI.xlua_is_eq_str(L, 2, "+")) 
                    {
                        gen_to_be_invoked.OnStageExitEvent += gen_delegate;
                        return 0;
                    } 
                    if (LuaAPI.xlua_is_eq_str(L, 2, "-")) 
                    {
                        gen_to_be_invoked.OnStageExitEvent -= gen_delegate;
                        return 0;
                    } 
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.TutorialManager.OnStageExitEvent!");
            return 0;
        }
        
		
		
		
		
    }
}
