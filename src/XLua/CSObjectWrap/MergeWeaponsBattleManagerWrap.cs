/*
 * Exposes MergeWeapons.BattleManager to Lua through xLua. __Register fills the instance metatable
 * with C# callbacks for methods, events and field access, and gives the class table a constructor.
 * Each callback follows the same path: it finds the ObjectTranslator for the Lua state, reads the
 * BattleManager from stack slot 1, converts the remaining slots to C# values, calls the member,
 * pushes any result and returns how many values it pushed. An exception thrown on the C# side is
 * caught and turned into a Lua error whose message starts with "c# exception:". Nothing is stored
 * here between calls.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Every member is static. Lua reaches each callback only through the function pointer that
    /// __Register stores under a key, so renaming a C# method here has no effect on Lua unless the
    /// registered key string changes too.
    /// </summary>
    public class MergeWeaponsBattleManagerWrap
    {
        
        
        /// <summary>
        /// Builds the Lua metatable for BattleManager instances. Methods and events go under the
        /// method index, fields under the getter and setter tables, and the class table gets
        /// only the constructor.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator belongs to this Lua state and moves objects between C# and Lua. The
			// callbacks below look it up again on each call instead of keeping this reference.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The BattleManager type is the key under which both the instance metatable and the
			// class table are built.
			System.Type type = typeof(global::MergeWeapons.BattleManager);
			// The counts 22, 13 and 13 match the registrations that follow: 19 methods plus 3
			// events under METHOD_IDX, then 13 getters and 13 setters. Adding or removing a member
			// below means changing these numbers to match.
			Utils.BeginObjectRegister(type, L, translator, 0, 22, 13, 13);
			
			
            // Each string is the key Lua uses after a colon, as in
            // manager:RegisterMonsterDieEvent(fn). Keys are matched exactly as written, so Lua
            // scripts must copy these spellings character for character.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterMonsterDieEvent", _m_RegisterMonsterDieEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterMonsterDieEvent", _m_UnRegisterMonsterDieEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterHeroDieEvent", _m_RegisterHeroDieEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterHeroDieEvent", _m_UnRegisterHeroDieEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterTryeRequestMonsterEvent", _m_RegisterTryeRequestMonsterEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterTryRequestMonsterEvent", _m_UnRegisterTryRequestMonsterEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnMonsterArrive", _m_OnMonsterArrive);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ForceStopBattle", _m_ForceStopBattle);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "StageFailed", _m_StageFailed);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "HeroStartRunning", _m_HeroStartRunning);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetBattle", _m_ResetBattle);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetBattleSpeed", _m_SetBattleSpeed);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SpawnHero", _m_SpawnHero);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateHeroProperty", _m_UpdateHeroProperty);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateHeroBuffer", _m_UpdateHeroBuffer);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "DestroyHero", _m_DestroyHero);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SwtichBattleBG", _m_SwtichBattleBG);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetBattleSeed", _m_SetBattleSeed);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "BattleRandomInt", _m_BattleRandomInt);
            // These three events sit in the method table, so Lua calls them like methods. The
            // first argument is "+" or "-" and the second is the handler, as _e_OnMonsterDieEvent
            // and the two event callbacks after it expect.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnMonsterDieEvent", _e_OnMonsterDieEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnHeroDieEvent", _e_OnHeroDieEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnTryRequestMonsterEvent", _e_OnTryRequestMonsterEvent);
            
			
			// Getters are keyed by field name. Reading manager.battleSpeed in Lua runs the
			// matching _g_get_ callback with the instance in slot 1.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "characterSpawnPos", _g_get_characterSpawnPos);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "heroSpawnPool", _g_get_heroSpawnPool);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "battleStartDelay", _g_get_battleStartDelay);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "actionDelay", _g_get_actionDelay);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "resetBattleTime", _g_get_resetBattleTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "destoryMonsterTime", _g_get_destoryMonsterTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "heroRunningWaitTime", _g_get_heroRunningWaitTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "battleSpeed", _g_get_battleSpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "stageFailedFeedback", _g_get_stageFailedFeedback);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "heroSpawndFeedback", _g_get_heroSpawndFeedback);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "playerCharacterBattle", _g_get_playerCharacterBattle);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "enemyCharacterBattle", _g_get_enemyCharacterBattle);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "backgroundSwitcher", _g_get_backgroundSwitcher);
            
			// Setters reuse the getter keys, so each of the 13 fields can be both read and written
			// from Lua. Assigning manager.field = v runs the _s_set_ callback with the instance in
			// slot 1 and v in slot 2.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "characterSpawnPos", _s_set_characterSpawnPos);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "heroSpawnPool", _s_set_heroSpawnPool);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "battleStartDelay", _s_set_battleStartDelay);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "actionDelay", _s_set_actionDelay);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "resetBattleTime", _s_set_resetBattleTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "destoryMonsterTime", _s_set_destoryMonsterTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "heroRunningWaitTime", _s_set_heroRunningWaitTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "battleSpeed", _s_set_battleSpeed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "stageFailedFeedback", _s_set_stageFailedFeedback);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "heroSpawndFeedback", _s_set_heroSpawndFeedback);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "playerCharacterBattle", _s_set_playerCharacterBattle);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "enemyCharacterBattle", _s_set_enemyCharacterBattle);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "backgroundSwitcher", _s_set_backgroundSwitcher);
            
			// All five extra arguments are null, so the instance metatable gets only the method,
			// getter and setter tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// __CreateInstance is the only function given to the class table. No static methods,
			// getters or setters are registered between Begin and End, which matches the zeros
			// passed here.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			
			// Ends the class registration. After this, calling the class table from Lua reaches
			// __CreateInstance.
			Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// The attribute marks the method as a native callback of type LuaCSFunction. Platforms
        /// that compile managed code ahead of time need it so that Lua can call back into it. Every
        /// callback in this class carries the same attribute.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			// Both the lookup and the construction run inside the try, so any exception becomes a
			// Lua error instead of escaping into native code.
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// Calling a table through its __call metamethod passes the table itself as
				// argument 1. A stack of size 1 therefore means Lua supplied no arguments of its
				// own, and only that form reaches the parameterless constructor.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					// The instance is created with new, and the result is pushed as Lua userdata
					// that uses the metatable built in __Register.
					global::MergeWeapons.BattleManager gen_ret = new global::MergeWeapons.BattleManager();
					translator.Push(L, gen_ret);
                    
					// One value, the new instance, is left on the stack for the Lua caller.
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				// The full exception text, including its stack trace, is appended to the message.
				// luaL_error raises the Lua error, and its result is handed back as this
				// callback's return value.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached when Lua passed any argument. For example, BattleManager(5) gives a stack of
            // size 2, skips the branch above and ends here with an error.
            return LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.BattleManager constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterMonsterDieEvent(RealStatePtr L)
        {
		    // Slot 1 is the instance that Lua used before the colon, and slot 2 is the Lua
		    // function to register as a monster-death handler.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // FastGetCSObj reads the C# object behind slot 1. If slot 1 holds something else,
                // the cast or the call below throws, and the catch turns that into a Lua error.
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // GetDelegate wraps the Lua value in slot 2 as an OnMonsterDieHandler so that C#
                // code can invoke it later.
                global::MergeWeapons.BattleManager.OnMonsterDieHandler _handler = translator.GetDelegate<global::MergeWeapons.BattleManager.OnMonsterDieHandler>(L, 2);
                
                gen_to_be_invoked.RegisterMonsterDieEvent( _handler );
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            // The method has no result, so the callback reports zero values returned to Lua.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterMonsterDieEvent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // C# removes a delegate by equality with one already added. Unregistering
                // therefore depends on the delegate built from slot 2 matching the one built when
                // the same Lua function was registered.
                global::MergeWeapons.BattleManager.OnMonsterDieHandler _handler = translator.GetDelegate<global::MergeWeapons.BattleManager.OnMonsterDieHandler>(L, 2);
                
                gen_to_be_invoked.UnRegisterMonsterDieEvent( _handler );
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterHeroDieEvent(RealStatePtr L)
        {
		    // Same pattern as the monster-death pair, with the handler converted to
		    // OnHeroDieHandler.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                global::MergeWeapons.BattleManager.OnHeroDieHandler _handler = translator.GetDelegate<global::MergeWeapons.BattleManager.OnHeroDieHandler>(L, 2);
                
                gen_to_be_invoked.RegisterHeroDieEvent( _handler );
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterHeroDieEvent(RealStatePtr L)
        {
		    // Counterpart of RegisterHeroDieEvent. The handler in slot 2 is removed through the
		    // same equality rule as the monster-death removal.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                global::MergeWeapons.BattleManager.OnHeroDieHandler _handler = translator.GetDelegate<global::MergeWeapons.BattleManager.OnHeroDieHandler>(L, 2);
                
                gen_to_be_invoked.UnRegisterHeroDieEvent( _handler );
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegisterTryeRequestMonsterEvent(RealStatePtr L)
        {
		    // Slot 2 is converted to OnTryRequestMonsterHandler and added through the instance
		    // method, not through the event accessor that _e_OnTryRequestMonsterEvent uses.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                global::MergeWeapons.BattleManager.OnTryRequestMonsterHandler _handler = translator.GetDelegate<global::MergeWeapons.BattleManager.OnTryRequestMonsterHandler>(L, 2);
                
                gen_to_be_invoked.RegisterTryeRequestMonsterEvent( _handler );
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegisterTryRequestMonsterEvent(RealStatePtr L)
        {
		    // The Lua key and the C# method are both named UnRegisterTryRequestMonsterEvent, which
		    // differs from the name used for registering. Lua has to use each key exactly as
		    // registered.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                global::MergeWeapons.BattleManager.OnTryRequestMonsterHandler _handler = translator.GetDelegate<global::MergeWeapons.BattleManager.OnTryRequestMonsterHandler>(L, 2);
                
                gen_to_be_invoked.UnRegisterTryRequestMonsterEvent( _handler );
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnMonsterArrive(RealStatePtr L)
        {
		    // Lets Lua pass a message object straight into the handler that BattleManager exposes
		    // for monster arrival.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 to the requested IMessage type. The explicit cast
                // throws if the object does not implement it, and that becomes a Lua error through
                // the catch.
                com.ootii.Messages.IMessage _rMessage = (com.ootii.Messages.IMessage)translator.GetObject(L, 2, typeof(com.ootii.Messages.IMessage));
                
                gen_to_be_invoked.OnMonsterArrive( _rMessage );
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ForceStopBattle(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // The callback in slot 2 is converted to a System.Action, a handler that takes no
                // parameters and returns nothing, and is handed to ForceStopBattle.
                System.Action _callback = translator.GetDelegate<System.Action>(L, 2);
                
                gen_to_be_invoked.ForceStopBattle( _callback );
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_StageFailed(RealStatePtr L)
        {
		    // Takes nothing besides the instance. Extra Lua arguments are never read, so they are
		    // silently ignored.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.StageFailed(  );
                
                
                
                // Unlike the register wrappers, this one returns from inside the try. The outcome
                // is the same: zero results on success and a Lua error on exception.
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_HeroStartRunning(RealStatePtr L)
        {
		    // Runs HeroStartRunning on the instance from slot 1 and returns nothing to Lua.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.HeroStartRunning(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ResetBattle(RealStatePtr L)
        {
		    // Runs ResetBattle on the instance with no arguments and returns nothing to Lua.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.ResetBattle(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetBattleSpeed(RealStatePtr L)
        {
		    // The speed comes from slot 2 as a Lua number and is converted to float.
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Narrowing to float can round. For example, Lua 0.1 becomes 0.100000001490116 on
                // the C# side, while 1.5 or 2 pass through exactly.
                float _speedToSet = (float)LuaAPI.lua_tonumber(L, 2);
                
                gen_to_be_invoked.SetBattleSpeed( _speedToSet );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SpawnHero(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Arguments are read by position, 2 through 7, with no count check. Any trailing
                // argument that is left out reads as 0 instead of raising an error. Callers must
                // pass all six values in this order: hero id, hp, damage, weapon level,
                // critical, reduce damage.
                int _heroId = LuaAPI.xlua_tointeger(L, 2);
                // hp and damage stay double on the way in, unlike the float speed in
                // SetBattleSpeed. No precision is lost here.
                double _hp = LuaAPI.lua_tonumber(L, 3);
                double _damage = LuaAPI.lua_tonumber(L, 4);
                int _weaponLevel = LuaAPI.xlua_tointeger(L, 5);
                int _critical = LuaAPI.xlua_tointeger(L, 6);
                int _reduceDamage = LuaAPI.xlua_tointeger(L, 7);
                
                    // The controller returned by SpawnHero is pushed back as userdata. Lua gets a
                    // reference to the same C# object, so later calls on it act on the spawned
                    // hero.
                    MergeWeapons.HeroCharacterController gen_ret = gen_to_be_invoked.SpawnHero( _heroId, _hp, _damage, _weaponLevel, _critical, _reduceDamage );
                    translator.Push(L, gen_ret);
                
                
                
                // Exactly one value, the spawned controller, is returned to Lua.
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UpdateHeroProperty(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Same five values and order as SpawnHero, minus the hero id, read from slots
                // 2 to 6. A missing one reads as 0.
                double _hp = LuaAPI.lua_tonumber(L, 2);
                double _damage = LuaAPI.lua_tonumber(L, 3);
                int _weaponLevel = LuaAPI.xlua_tointeger(L, 4);
                int _critical = LuaAPI.xlua_tointeger(L, 5);
                int _reduceDamage = LuaAPI.xlua_tointeger(L, 6);
                
                // Applies the new stats to the hero as a whole. Unlike SpawnHero, no hero id or
                // result travels back to Lua.
                gen_to_be_invoked.UpdateHeroProperty( _hp, _damage, _weaponLevel, _critical, _reduceDamage );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UpdateHeroBuffer(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Both values are read as integers from slots 2 and 3. A missing one reads as 0.
                int _critical = LuaAPI.xlua_tointeger(L, 2);
                int _reduceDamage = LuaAPI.xlua_tointeger(L, 3);
                
                // Only the two buffer values change here. UpdateHeroProperty is the call that sets
                // hp, damage and weapon level as well.
                gen_to_be_invoked.UpdateHeroBuffer( _critical, _reduceDamage );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DestroyHero(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                
                // Runs DestroyHero on the instance with no arguments. The wrapper keeps no hero
                // reference, so any controller Lua received from SpawnHero is still held on the
                // Lua side.
                gen_to_be_invoked.DestroyHero(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SwtichBattleBG(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // The stage is read as an integer. A missing argument reads as 0, which
                // selects stage 0 rather than raising.
                int _currentStage = LuaAPI.xlua_tointeger(L, 2);
                
                // The stage number read above is handed straight to SwtichBattleBG, with no range
                // check in this wrapper.
                gen_to_be_invoked.SwtichBattleBG( _currentStage );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetBattleSeed(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // The seed is read as an int from slot 2 and passed on unchanged. Nothing here
                // checks its range.
                int _seed = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.SetBattleSeed( _seed );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_BattleRandomInt(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Slot 2 is the minimum and slot 3 the maximum, in that order. The wrapper does
                // not check that min is less than or equal to max.
                int _minValue = LuaAPI.xlua_tointeger(L, 2);
                int _maxValue = LuaAPI.xlua_tointeger(L, 3);
                
                    int gen_ret = gen_to_be_invoked.BattleRandomInt( _minValue, _maxValue );
                    // The random result is pushed as a Lua integer, and the callback returns 1 so
                    // that Lua receives it.
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_characterSpawnPos(RealStatePtr L)
        {
		    // Field getters share one shape: read the instance from slot 1, push the field and
		    // return 1. The return sits after the try, so it runs only when no exception occurred.
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // The Transform is pushed as userdata that refers to the same C# object, so
                // changes made through it in Lua affect the scene object.
                translator.Push(L, gen_to_be_invoked.characterSpawnPos);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_heroSpawnPool(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // The pool object is pushed by reference, like the Transform getter above.
                translator.Push(L, gen_to_be_invoked.heroSpawnPool);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_battleStartDelay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // The float field is widened to a Lua number without loss. A stored 0.1f reads
                // back in Lua as 0.100000001490116, not as 0.1.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.battleStartDelay);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_actionDelay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Pushed the same way as battleStartDelay, so the same float-to-number widening
                // applies.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.actionDelay);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_resetBattleTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Float field widened to a Lua number, with the same rounding as the other float
                // getters.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.resetBattleTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_destoryMonsterTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Float field widened to a Lua number. The key keeps the C# field name as spelled.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.destoryMonsterTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_heroRunningWaitTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Float field widened to a Lua number, like the other timing fields.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.heroRunningWaitTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_battleSpeed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Returns the stored field value. This includes values written by the battleSpeed
                // setter, which bypasses SetBattleSpeed.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.battleSpeed);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_stageFailedFeedback(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // The feedback component is pushed by reference. Lua calls on it act on the
                // component held by this BattleManager.
                translator.Push(L, gen_to_be_invoked.stageFailedFeedback);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_heroSpawndFeedback(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Pushed by reference like stageFailedFeedback. The key keeps the C# field name as
                // spelled.
                translator.Push(L, gen_to_be_invoked.heroSpawndFeedback);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_playerCharacterBattle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Pushes the HeroCharacterController currently held in this field, which may be a
                // different object from one Lua received earlier from SpawnHero.
                translator.Push(L, gen_to_be_invoked.playerCharacterBattle);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_enemyCharacterBattle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Pushes the Monster currently held in this field as userdata.
                translator.Push(L, gen_to_be_invoked.enemyCharacterBattle);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_backgroundSwitcher(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Pushes the BackgroundSwitcher reference held by the manager.
                translator.Push(L, gen_to_be_invoked.backgroundSwitcher);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_characterSpawnPos(RealStatePtr L)
        {
		    // Field setters share one shape: slot 1 is the instance and slot 2 the new value. They
		    // return 0 because an assignment gives nothing back to Lua.
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 to a Transform, and the cast throws for an object of
                // another type. The catch turns that into a Lua error and leaves the field
                // unchanged.
                gen_to_be_invoked.characterSpawnPos = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_heroSpawnPool(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Slot 2 must convert to a PathologicalGames.SpawnPool, otherwise the cast fails
                // and the field keeps its old value.
                gen_to_be_invoked.heroSpawnPool = (PathologicalGames.SpawnPool)translator.GetObject(L, 2, typeof(PathologicalGames.SpawnPool));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_battleStartDelay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Lua numbers are narrowed to float on assignment. For example, 0.3 is stored as
                // 0.300000011920929.
                gen_to_be_invoked.battleStartDelay = (float)LuaAPI.lua_tonumber(L, 2);
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_actionDelay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Same narrowing as battleStartDelay. The value is stored without any range check,
                // so zero or negative delays are accepted here.
                gen_to_be_invoked.actionDelay = (float)LuaAPI.lua_tonumber(L, 2);
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_resetBattleTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Narrowed to float and stored directly, with no validation in this wrapper.
                gen_to_be_invoked.resetBattleTime = (float)LuaAPI.lua_tonumber(L, 2);
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_destoryMonsterTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Narrowed to float and stored directly in the field named as it is spelled in C#.
                gen_to_be_invoked.destoryMonsterTime = (float)LuaAPI.lua_tonumber(L, 2);
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_heroRunningWaitTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Narrowed to float and stored directly, like the other timing setters.
                gen_to_be_invoked.heroRunningWaitTime = (float)LuaAPI.lua_tonumber(L, 2);
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_battleSpeed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Writes the field directly and never calls SetBattleSpeed. Any extra work done by
                // that method is skipped when Lua assigns manager.battleSpeed.
                gen_to_be_invoked.battleSpeed = (float)LuaAPI.lua_tonumber(L, 2);
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_stageFailedFeedback(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Slot 2 must convert to MMFeedbacks, otherwise the cast throws and the field
                // keeps its old value.
                gen_to_be_invoked.stageFailedFeedback = (MoreMountains.Feedbacks.MMFeedbacks)translator.GetObject(L, 2, typeof(MoreMountains.Feedbacks.MMFeedbacks));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_heroSpawndFeedback(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Same type requirement as stageFailedFeedback, for the hero-spawn feedback field.
                gen_to_be_invoked.heroSpawndFeedback = (MoreMountains.Feedbacks.MMFeedbacks)translator.GetObject(L, 2, typeof(MoreMountains.Feedbacks.MMFeedbacks));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_playerCharacterBattle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Replaces the held hero controller reference without calling SpawnHero or
                // DestroyHero, so no spawn or cleanup happens through this path.
                gen_to_be_invoked.playerCharacterBattle = (global::MergeWeapons.HeroCharacterController)translator.GetObject(L, 2, typeof(global::MergeWeapons.HeroCharacterController));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_enemyCharacterBattle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Slot 2 must convert to MergeWeapons.Monster. The field is overwritten, with no
                // notification in this wrapper.
                gen_to_be_invoked.enemyCharacterBattle = (global::MergeWeapons.Monster)translator.GetObject(L, 2, typeof(global::MergeWeapons.Monster));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_backgroundSwitcher(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // Slot 2 must convert to a BackgroundSwitcher. The new reference is stored as
                // given.
                gen_to_be_invoked.backgroundSwitcher = (global::MergeWeapons.BackgroundSwitcher)translator.GetObject(L, 2, typeof(global::MergeWeapons.BackgroundSwitcher));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
        
        
        
        
        
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnMonsterDieEvent(RealStatePtr L)
        {
            // Lua calls this as manager:OnMonsterDieEvent("+", fn) or with "-". That puts the
            // instance in slot 1, the operator string in slot 2 and the handler in slot 3.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The argument count is taken before anything is read, so an extra argument fails
                // the check below even when the first three are valid.
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                // The handler is converted first. A missing or unconvertible slot 3 produces the
                // "#3 need" error before the count or the operator is examined.
                global::MergeWeapons.BattleManager.OnMonsterDieHandler gen_delegate = translator.GetDelegate<global::MergeWeapons.BattleManager.OnMonsterDieHandler>(L, 3);
                if(gen_delegate == null) 
                {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.BattleManager.OnMonsterDieHandler!");
                }
                
                // Only exactly three values, counting the instance, are accepted. For example,
                // passing four arguments skips both branches and reaches the invalid-arguments
                // error.
                if (gen_param_count == 3)
                {
                    // "+" adds the handler through the event's add accessor, the same effect as +=
                    // in C#.
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnMonsterDieEvent += gen_delegate;
                        return 0;
                    }
                    // "-" removes a handler equal to the one built from slot 3. If none matches,
                    // the event is left as it was.
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-"))
                    {
                        gen_to_be_invoked.OnMonsterDieEvent -= gen_delegate;
                        return 0;
                    }
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached for a wrong count or an operator other than "+" or "-". luaL_error raises
            // the Lua error, and the return 0 after it only satisfies the int return type.
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.BattleManager.OnMonsterDieEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnHeroDieEvent(RealStatePtr L)
        {
            // Same "+" or "-" protocol as OnMonsterDieEvent, but the handler in slot 3 must
            // convert to OnHeroDieHandler.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                global::MergeWeapons.BattleManager.OnHeroDieHandler gen_delegate = translator.GetDelegate<global::MergeWeapons.BattleManager.OnHeroDieHandler>(L, 3);
                if(gen_delegate == null) 
                {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.BattleManager.OnHeroDieHandler!");
                }
                
                // Exactly three stack values are required here too, so any other count leads to
                // the invalid-arguments error.
                if (gen_param_count == 3)
                {
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnHeroDieEvent += gen_delegate;
                        return 0;
                    }
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-"))
                    {
                        gen_to_be_invoked.OnHeroDieEvent -= gen_delegate;
                        return 0;
                    }
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Raised when the count is not three or slot 2 is neither "+" nor "-".
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.BattleManager.OnHeroDieEvent!");
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_OnTryRequestMonsterEvent(RealStatePtr L)
        {
            // Same protocol again, with the slot 3 handler typed as OnTryRequestMonsterHandler.
            // This is the event-accessor counterpart of RegisterTryeRequestMonsterEvent.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                global::MergeWeapons.BattleManager gen_to_be_invoked = (global::MergeWeapons.BattleManager)translator.FastGetCSObj(L, 1);
                global::MergeWeapons.BattleManager.OnTryRequestMonsterHandler gen_delegate = translator.GetDelegate<global::MergeWeapons.BattleManager.OnTryRequestMonsterHandler>(L, 3);
                if(gen_delegate == null) 
                {
                    return LuaAPI.luaL_error(L, "#3 need MergeWeapons.BattleManager.OnTryRequestMonsterHandler!");
                }
                
                // A call with the right handler but a wrong count or operator falls through to the
                // error below.
                if (gen_param_count == 3)
                {
                    if(LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.OnTryRequestMonsterEvent += gen_delegate;
                        return 0;
                    }
                    if(LuaAPI.xlua_is_eq_str(L, 2, "-"))
                    {
                        gen_to_be_invoked.OnTryRequestMonsterEvent -= gen_delegate;
                        return 0;
                    }
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // The invalid-arguments error for this event. The return 0 that follows only satisfies
            // the method's int return type, since luaL_error raises.
            LuaAPI.luaL_error(L, "invalid arguments to MergeWeapons.BattleManager.OnTryRequestMonsterEvent!");
            return 0;
        }
        
		
		
    }
}
