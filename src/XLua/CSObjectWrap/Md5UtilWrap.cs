/*
 * Exposes Md5Util's static hashing helpers to Lua as functions on its class table, plus a
 * no-argument constructor. Every entry point pushes its hash result back as a Lua string. The
 * string and file variants read a single argument with lua_tostring, while GetFromBytes chooses
 * one of three C# overloads by argument count and Lua types. C# exceptions are raised as Lua
 * errors carrying the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class Md5UtilWrap 
    {
        /// <summary>
        /// Only class-level entries are registered. The object-register pair gets zero counts and
        /// null tables, so Md5Util instances expose no members to Lua.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Md5Util);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);

			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 4, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetFromString", _m_GetFromString_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetFromBytes", _m_GetFromBytes_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetMD5HashFromFile", _m_GetMD5HashFromFile_xlua_st_);
			
			Utils.EndClassRegister(type, L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Exactly one stack value is the only accepted shape. Any other count falls
                // through to the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Md5Util __cl_gen_ret = new Md5Util();
                    translator.Push(L, __cl_gen_ret);
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Md5Util constructor!");
            
        }
        
		
        
		
        
        
        
        
        /// <summary>
        /// No translator lookup is needed here, because the argument and the result are plain
        /// strings moved with the raw Lua API.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetFromString_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    
                    string __gen_ret = Md5Util.GetFromString( LuaAPI.lua_tostring(L, 1) );
                    LuaAPI.lua_pushstring(L, __gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetFromBytes_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                
                {
                    int __gen_param_count = LuaAPI.lua_gettop(L);
                
                    // Lua strings can hold arbitrary bytes, so binary data is passed in as a
                    // string and read with lua_tobytes. A nil first argument also passes this
                    // check.
                    if(__gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING))
                    {
                        byte[] _bytes = LuaAPI.lua_tobytes(L, 1);
                        
                            string __gen_ret = Md5Util.GetFromBytes( _bytes );
                            // Each matching branch returns 1 because it pushes exactly one hash
                            // string.
                            LuaAPI.lua_pushstring(L, __gen_ret);
                            
                            
                            
                            return 1;
                        
                    }
                    // At most one branch matches a call, because each branch requires a different
                    // argument count. GetFromBytes(s, 16) has a number second argument and reaches
                    // the (bytes, length) overload. GetFromBytes(s, "16") fails the number test,
                    // since lua_type does not coerce strings, and falls through to the error.
                    if(__gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))
                    {
                        byte[] _bytes = LuaAPI.lua_tobytes(L, 1);
                        int _length = LuaAPI.xlua_tointeger(L, 2);
                        
                            string __gen_ret = Md5Util.GetFromBytes( _bytes, _length );
                            LuaAPI.lua_pushstring(L, __gen_ret);
                            
                            
                            
                            return 1;
                        
                    }
                    // Three arguments map to (bytes, startPos, length) in that order:
                    // GetFromBytes(s, 4, 8) passes startPos 4 and length 8.
                    if(__gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))
                    {
                        byte[] _bytes = LuaAPI.lua_tobytes(L, 1);
                        int _startPos = LuaAPI.xlua_tointeger(L, 2);
                        int _length = LuaAPI.xlua_tointeger(L, 3);
                        
                            string __gen_ret = Md5Util.GetFromBytes( _bytes, _startPos, _length );
                            LuaAPI.lua_pushstring(L, __gen_ret);
                            
                            
                            
                            return 1;
                        
                    }
                }
                
                
                // Reached for zero or more than three arguments, a first argument that is neither
                // a string nor nil, or a position or length that is not a number.
                return LuaAPI.luaL_error(L, "invalid arguments to Md5Util.GetFromBytes!");
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetMD5HashFromFile_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    
                    // The argument is passed as the file path. Any exception the helper throws
                    // while reading the file is caught below and raised as a Lua error.
                    string __gen_ret = Md5Util.GetMD5HashFromFile( LuaAPI.lua_tostring(L, 1) );
                    LuaAPI.lua_pushstring(L, __gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
		
		
		
    }
}
