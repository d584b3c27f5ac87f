/*
 * Exposes the static helpers of LuaDebugTool to Lua as functions on its class table, plus a
 * no-argument constructor. __Register builds that table for a Lua state. Every entry point below
 * follows the same path: find the ObjectTranslator for the state, read arguments off the Lua
 * stack, call the C# helper, push one result and return 1. SearchDataInfo, getListValues and
 * getDictionaryValues all return the Dictionary<string, SearchValueInfo> type that
 * convertLuaValueInfos accepts, so Lua can feed one into the other to get a List<LuaValueInfo>.
 * Any C# exception becomes a Lua error carrying its text.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class LuaDebugToolWrap 
    {
        /// <summary>
        /// The object-register pair gets zero counts and null tables, so instances receive no
        /// members here. Everything callable is placed on CLS_IDX, the class table, under the exact
        /// names Lua scripts use.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaDebugTool);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);

			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 8, 0, 0);
			// Each quoted name is the key Lua looks up. Renaming one here breaks scripts that call
			// the old name, while the C# method behind it can be renamed without affecting Lua.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "getCSharpValue", _m_getCSharpValue_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "convertLuaValueInfos", _m_convertLuaValueInfos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "getUserDataInfo", _m_getUserDataInfo_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "getInsType", _m_getInsType_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SearchDataInfo", _m_SearchDataInfo_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "getListValues", _m_getListValues_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "getDictionaryValues", _m_getDictionaryValues_xlua_st_);
			
			Utils.EndClassRegister(type, L, translator);
        }

        
        /// <summary>
        /// MonoPInvokeCallback marks the static method as a callback that native Lua code may
        /// invoke through a function pointer, which ahead-of-time compiled Mono targets require.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a call with exactly one value on the stack builds an instance. Any other
                // count skips this block and reaches the invalid-arguments error below, so
                // constructor arguments are never accepted.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    LuaDebugTool __cl_gen_ret = new LuaDebugTool();
                    translator.Push(L, __cl_gen_ret);
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                // luaL_error raises a Lua error and does not return normally; the return only
                // satisfies the C# signature. Concatenation uses the exception's ToString, so the
                // Lua message includes the stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LuaDebugTool constructor!");
            
        }
        
		
        
		
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getCSharpValue_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                	// Argument 1 is fetched as plain object, so any Lua value the translator can
                	// map is accepted and no type check happens here.
                	object __cs_leftPath = translator.GetObject(L, 1, typeof(object));
                    string __cs_rightPath = LuaAPI.lua_tostring(L, 2);
                    
                    
                    object __cl_gen_ret = LuaDebugTool.getCSharpValue( __cs_leftPath, __cs_rightPath );
                    // PushAny is used because the result is typed only as object: it chooses how
                    // to push by the value's runtime type. The other wrappers know the static
                    // return type and use Push.
                    translator.PushAny(L, __cl_gen_ret);
                    
                    
                    
                    return 1;
        
                    
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_convertLuaValueInfos_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                	// The cast expects GetObject to yield a Dictionary<string, SearchValueInfo>,
                	// the type returned to Lua by SearchDataInfo, getListValues and
                	// getDictionaryValues. If GetObject yields some other object, the cast throws
                	// and the catch reports it as a Lua error.
                	System.Collections.Generic.Dictionary<string, SearchValueInfo> __cs_dictInfo = (System.Collections.Generic.Dictionary<string, SearchValueInfo>)translator.GetObject(L, 1, typeof(System.Collections.Generic.Dictionary<string, SearchValueInfo>));
                    
                    
                    
                    System.Collections.Generic.List<LuaValueInfo> __cl_gen_ret = LuaDebugTool.convertLuaValueInfos( __cs_dictInfo );
                    translator.Push(L, __cl_gen_ret);
                        
                    
                    
                    
                    return 1;
        
                    
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getUserDataInfo_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                	// Unlike the search helpers, getUserDataInfo returns a List<LuaValueInfo>
                	// directly, the same type convertLuaValueInfos produces. Lua therefore gets
                	// the list form without a conversion step.
                	object __cs_userObj = translator.GetObject(L, 1, typeof(object));
                    
                    
                    
                    System.Collections.Generic.List<LuaValueInfo> __cl_gen_ret = LuaDebugTool.getUserDataInfo( __cs_userObj );
                    translator.Push(L, __cl_gen_ret);
                        
                    
                    
                    
                    return 1;
        
                    
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getInsType_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                	// Argument 1 must translate to a System.Type. The enum result goes back
                	// through translator.Push like any other C# value.
                	System.Type __cs_type = (System.Type)translator.GetObject(L, 1, typeof(System.Type));
                    
                    
                    
                    LuaIdeDebugInsTypeEnum __cl_gen_ret = LuaDebugTool.getInsType( __cs_type );
                    translator.Push(L, __cl_gen_ret);
                    
                    
                    
                    return 1;
        
                    
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SearchDataInfo_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                	object __cs_userData = translator.GetObject(L, 1, typeof(object));
                    
                    
                    
                    // Lua can pass the returned dictionary straight to convertLuaValueInfos to
                    // turn it into a list.
                    System.Collections.Generic.Dictionary<string, SearchValueInfo> __cl_gen_ret = LuaDebugTool.SearchDataInfo( __cs_userData );
                    translator.Push(L, __cl_gen_ret);
                        
                    
                    
                    
                    return 1;
        
                    
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getListValues_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                	// getListValues and getDictionaryValues take their argument as object, so
                	// nothing here checks that it is a list or a dictionary. That decision is left
                	// entirely to LuaDebugTool.
                	object __cs_listObj = translator.GetObject(L, 1, typeof(object));
                    
                    
                    
                    System.Collections.Generic.Dictionary<string, SearchValueInfo> __cl_gen_ret = LuaDebugTool.getListValues( __cs_listObj );
                    translator.Push(L, __cl_gen_ret);
                        
                    
                    
                    
                    return 1;
        
                    
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getDictionaryValues_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                	object __cs_listObj = translator.GetObject(L, 1, typeof(object));
                    
                    
                    
                    System.Collections.Generic.Dictionary<string, SearchValueInfo> __cl_gen_ret = LuaDebugTool.getDictionaryValues( __cs_listObj );
                    translator.Push(L, __cl_gen_ret);
                        
                    
                    
                    
                    return 1;
        
                    
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
		
		
		
    }
}
