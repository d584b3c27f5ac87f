/*
 * Exposes MergeWeapons.MonsterManager to Lua through xLua. __Register fills the instance metatable
 * with method, getter and setter callbacks, and builds a class table whose constructor is
 * __CreateInstance. Each callback finds the ObjectTranslator for the calling Lua state, takes the
 * managed instance from stack slot 1, and converts the remaining slots to C# values. It then calls
 * the matching member and pushes any result back, returning how many values it pushed. Every
 * callback catches managed exceptions and raises them as Lua errors with the exception text, and
 * OnMonsterDieEvent is subscribed through a single callback that takes "+" or "-".
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;
using UnityEngine;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Holds only static members: one registration entry point plus the Lua-callable callbacks it
    /// wires up, so it is never instantiated.
    /// </summary>
    public class MergeWeaponsMonsterManagerWrap
    {
        /// <summary>
        /// Must run against a Lua state before scripts there touch MonsterManager members, since
        /// every name below only becomes reachable through the metatables built here.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // The translator tied to this Lua state does the work of pushing C# objects and
            // reading them back, so it is looked up again in every callback rather than stored.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(MergeWeapons.MonsterManager);
            // The last three numbers are how many method, getter and setter entries follow: 12
            // method registrations (the event adder counts as one), 5 getters and 5 setters.
            // Adding or removing a registration means changing the matching count.
            Utils.BeginObjectRegister(type, L, translator, 0, 12, 5, 5);
			
			
            
			// Method entries map each Lua-visible name to its callback; Lua scripts call them with
			// colon syntax so the instance lands in stack slot 1.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterMonsterDieEvent", _m_RegisterMonsterDieEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterMonsterDieEvent", _m_UnRegisterMonsterDieEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AdjustSpawnDelayTime", _m_AdjustSpawnDelayTime);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetMonsterCount", _m_GetMonsterCount);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartSpawnMonsters", _m_StartSpawnMonsters);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ClearAllMonster", _m_ClearAllMonster);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateAMonster", _m_CreateAMonster);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateMonsterByPrefab", _m_CreateMonsterByPrefab);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "MonsterDie", _m_MonsterDie);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DestroyMonster", _m_DestroyMonster);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DestroyAllMonster", _m_DestroyAllMonster);
			// The event is registered as a method, so Lua subscribes with
			// manager:OnMonsterDieEvent("+", handler) rather than with += syntax.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnMonsterDieEvent", _e_OnMonsterDieEvent);
			
			
			// Getter entries share names with the setter entries below, which lets Lua both read
			// and assign these fields as plain table keys.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "monsterConfigurationData", _g_get_monsterConfigurationData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MonsterSpawner", _g_get_MonsterSpawner);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "spawnDelayTime", _g_get_spawnDelayTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "spawnPoint", _g_get_spawnPoint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "monsterPool", _g_get_monsterPool);
            
			// Each setter name matches a getter above, making all five fields read-write from Lua.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "monsterConfigurationData", _s_set_monsterConfigurationData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MonsterSpawner", _s_set_MonsterSpawner);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "spawnDelayTime", _s_set_spawnDelayTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "spawnPoint", _s_set_spawnPoint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "monsterPool", _s_set_monsterPool);
            
			// Passing null for the extra metamethod and indexer hooks leaves only the entries
			// registered above on instances.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Supplies __CreateInstance as the constructor of the class table; no static methods
		    // or static fields are added between begin and end.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// The attribute marks the static method as a native callback target, which ahead-of-time
        /// platforms need so the Lua runtime can call back into managed code.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// Only a stack of exactly one value is accepted, so any call that passes
				// constructor arguments skips this branch and reaches the invalid-arguments error
				// below.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					MergeWeapons.MonsterManager __cl_gen_ret = new MergeWeapons.MonsterManager();
					translator.Push(L, __cl_gen_ret);
				    
					// One value, the new wrapped instance, is returned to Lua.
					return 1;
				}
				
			}
			catch(System.Exception __gen_e) {
				// Converting the exception into a Lua error keeps it from crossing the native
				// boundary; the message carries the full exception text.
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            
            // Reached only when the stack-size check fails, so the message names the constructor
            // rather than an exception.
            return LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.MonsterManager constructor!");
            
        }
        
		
        
		
        /// <summary>
        /// Lua calls manager:RegisterMonsterDieEvent(handler); slot 2 holds the handler, usually a
        /// Lua function that the translator wraps as the delegate type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterMonsterDieEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    // FastGetCSObj reads the instance from slot 1, which is where the colon call in
			    // Lua puts the receiver.
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    MergeWeapons.MonsterManager.OnMonsterDieHandler __cl_gen_delegate = translator.GetDelegate<MergeWeapons.MonsterManager.OnMonsterDieHandler>(L, 2);
				    __cl_gen_to_be_invoked.RegisterMonsterDieEvent( __cl_gen_delegate );
				    
				    
				    
				    // Returns 0 because nothing is pushed; the Lua caller gets no results.
				    return 0;
			    }
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Same shape as RegisterMonsterDieEvent: slot 2 is turned into the delegate type and
        /// handed to the unregister method.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterMonsterDieEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    MergeWeapons.MonsterManager.OnMonsterDieHandler __cl_gen_delegate = translator.GetDelegate<MergeWeapons.MonsterManager.OnMonsterDieHandler>(L, 2);
				    __cl_gen_to_be_invoked.UnRegisterMonsterDieEvent( __cl_gen_delegate );
				    
				    
				    
				    return 0;
			    }
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Takes no arguments past the instance, so any extra Lua arguments are ignored rather than
        /// rejected.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_AdjustSpawnDelayTime(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    
				    __cl_gen_to_be_invoked.AdjustSpawnDelayTime(  );
				    
				    
				    
				    return 0;
			    }
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Returns the count as a Lua integer; Lua sees one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetMonsterCount(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    
					int __cl_gen_ret = __cl_gen_to_be_invoked.GetMonsterCount(  );
					// Pushing as an integer keeps the value integral in Lua instead of a float
					// number.
					LuaAPI.xlua_pushinteger(L, __cl_gen_ret);
                    
					
                    
					return 1;
				}
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Like the other parameterless wrappers, only slot 1 is read before the call.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_StartSpawnMonsters(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    
				    __cl_gen_to_be_invoked.StartSpawnMonsters(  );
				    
				    
				    
				    return 0;
			    }
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// No result is pushed; the Lua call simply returns nothing after the C# method runs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ClearAllMonster(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    
				    __cl_gen_to_be_invoked.ClearAllMonster(  );
				    
				    
				    
				    return 0;
			    }
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Reads six arguments from slots 2 to 7 and returns the created Monster wrapped for Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CreateAMonster(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    // The plain Lua conversions do no type checking: a missing or non-numeric
				    // argument reads as 0 and a missing boolean as false, so
				    // manager:CreateAMonster(3, 120.5, 10, 2, true) calls with seed 0.
				    int monsterId = LuaAPI.xlua_tointeger(L, 2);
				    double monsterHp = LuaAPI.lua_tonumber(L, 3);
				    double damage = LuaAPI.lua_tonumber(L, 4);
				    int level = LuaAPI.xlua_tointeger(L, 5);
				    // lua_toboolean treats everything except nil and false as true, so passing 0
				    // for isBoss still yields true.
				    bool isBoss = LuaAPI.lua_toboolean(L, 6);
				    int seed = LuaAPI.xlua_tointeger(L, 7);
				    
					// Argument order here must match the C# signature exactly, since the values
					// are passed positionally.
					MergeWeapons.Monster __cl_gen_ret = __cl_gen_to_be_invoked.CreateAMonster( monsterId, monsterHp, damage, level, isBoss, seed );
					translator.Push(L, __cl_gen_ret);
                    
					
                    
					return 1;
				}
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Same pattern as CreateAMonster, but slot 2 must hold a GameObject and there is no seed
        /// argument.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CreateMonsterByPrefab(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    // The translator converts slot 2 to a GameObject; any exception from that
				    // conversion or the cast is caught below and reported as a Lua error.
				    UnityEngine.GameObject monsterPrefab = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
				    double monsterHp = LuaAPI.lua_tonumber(L, 3);
				    double damage = LuaAPI.lua_tonumber(L, 4);
				    int level = LuaAPI.xlua_tointeger(L, 5);
				    bool isBoss = LuaAPI.lua_toboolean(L, 6);
				    
					MergeWeapons.Monster __cl_gen_ret = __cl_gen_to_be_invoked.CreateMonsterByPrefab( monsterPrefab, monsterHp, damage, level, isBoss );
					translator.Push(L, __cl_gen_ret);
                    
					
                    
					return 1;
				}
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Passes the GameObject from slot 2 to MonsterDie and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_MonsterDie(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    UnityEngine.GameObject obj = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
				    
				    __cl_gen_to_be_invoked.MonsterDie( obj );
				    
				    
				    
				    return 0;
			    }
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Reads a GameObject from slot 2 and forwards it to DestroyMonster; Lua gets no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DestroyMonster(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    UnityEngine.GameObject monster= (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
				    
				    __cl_gen_to_be_invoked.DestroyMonster( monster );
				    
				    
				    
				    return 0;
			    }
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        /// <summary>
        /// Parameterless: only the instance in slot 1 is used.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DestroyAllMonster(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    MergeWeapons.MonsterManager __cl_gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
            
            
            
			    {
				    
				    __cl_gen_to_be_invoked.DestroyAllMonster(  );
				    
				    
				    
				    return 0;
			    }
            
            
            
            
            }
        	catch(System.Exception __gen_e) {
		        return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
        
        
        /// <summary>
        /// Getters are called with the instance in slot 1 and always return exactly one value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_monsterConfigurationData(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                // translator.Push wraps the field's current value as a Lua userdata.
                translator.Push(L, gen_to_be_invoked.monsterConfigurationData);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The return follows the try block, so it is reached only when no exception was
            // raised.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MonsterSpawner(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MonsterSpawner);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The float field is pushed as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_spawnDelayTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                // The float widens to double on push, so a value set as 0.1 reads back as
                // 0.10000000149011612.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.spawnDelayTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_spawnPoint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.spawnPoint);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the pool object held in monsterPool as a wrapped C# object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_monsterPool(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.monsterPool);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// Setters take the instance in slot 1 and the new value in slot 2, and push nothing back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_monsterConfigurationData(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                // A value the translator cannot match to MonsterConfigurationData fails in the
                // conversion or the cast, and the catch turns that into a Lua error.
                gen_to_be_invoked.monsterConfigurationData = (MergeWeapons.MonsterConfigurationData)translator.GetObject(L, 2, typeof(MergeWeapons.MonsterConfigurationData));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MonsterSpawner(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to the interface type, so Lua may assign any object whose class
                // implements it.
                gen_to_be_invoked.MonsterSpawner = (MergeWeapons.IMonsterSpawner)translator.GetObject(L, 2, typeof(MergeWeapons.IMonsterSpawner));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_spawnDelayTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                // lua_tonumber yields a double, narrowed to float here; a non-numeric value reads
                // as 0, so assigning a string that is not a number sets the delay to 0.
                gen_to_be_invoked.spawnDelayTime = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_spawnPoint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                // Expects a Transform in slot 2.
                gen_to_be_invoked.spawnPoint = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_monsterPool(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    MergeWeapons.MonsterManager gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                // Expects a PathologicalGames.SpawnPool in slot 2.
                gen_to_be_invoked.monsterPool = (PathologicalGames.SpawnPool)translator.GetObject(L, 2, typeof(PathologicalGames.SpawnPool));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
		/// <summary>
		/// Handles both subscribe and unsubscribe for OnMonsterDieEvent: Lua calls
		/// manager:OnMonsterDieEvent("+", f) or manager:OnMonsterDieEvent("-", f).
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnMonsterDieEvent(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // The argument count is read first; it is compared against 3 only after the
			    // delegate has been converted.
			    int __gen_param_count = LuaAPI.lua_gettop(L);
            
                MergeWeapons.MonsterManager __gen_to_be_invoked = (MergeWeapons.MonsterManager)translator.FastGetCSObj(L, 1);
                // The handler is read from slot 3, after the instance in slot 1 and the operator
                // string in slot 2.
                MergeWeapons.MonsterManager.OnMonsterDieHandler __gen_delegate = translator.GetDelegate<MergeWeapons.MonsterManager.OnMonsterDieHandler>(L, 3);
                // A missing or unconvertible handler fails here before the operator is checked, so
                // the error names argument 3.
                if(__gen_delegate == null) 
                {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.MonsterManager.OnMonsterDieHandler!");
                }
                
                // With the instance, operator and handler, a valid call has exactly three stack
                // values; any other count falls through to the error at the end.
                if (__gen_param_count == 3)
                {
                    // The "+" operator adds the handler to the event's invocation list.
                    if (LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        __gen_to_be_invoked.OnMonsterDieEvent += __gen_delegate;
                        return 0;
                    }
                    // The "-" operator removes the handler from the event's invocation list.
                    if (LuaAPI.xlua_is_eq_str(L, 2, "-"))
                    {
                        __gen_to_be_invoked.OnMonsterDieEvent -= __gen_delegate;
                        return 0;
                    }
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the count is not 3 or the operator is neither "+" nor "-"; luaL_error
            // raises a Lua error here.
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.MonsterManager.OnMonsterDieEvent!");
            return 0;
        }
        
		
		
		
		
    }
}
