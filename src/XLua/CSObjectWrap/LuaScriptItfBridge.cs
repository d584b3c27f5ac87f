/*
 * Lets C# call a Lua table as if it implemented LuaScriptItf, holding the table through the
 * reference kept by LuaBase. Each interface method runs the same sequence on the shared Lua stack:
 * push the error handler, fetch the same-named field from the table, and reorder so the table
 * becomes the first argument, as in a colon-style method call. It then pushes any extra arguments,
 * calls pcall and trims the stack back to where it began. A failed lookup, a field that is not a
 * function, or an error inside the Lua function all end in ThrowExceptionFromError, so these
 * failures reach C# as exceptions.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class LuaScriptItfBridge : LuaBase, LuaScriptItf
    {
        /// <summary>
        /// Factory with the constructor's signature that returns the bridge typed as LuaBase.
        /// </summary>
        public static LuaBase __Create(int reference, LuaEnv luaenv)
        {
            return new LuaScriptItfBridge(reference, luaenv);
        }
        
        public LuaScriptItfBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
            
        }
        
        public void start(LuaTable initParam)
        {
			IntPtr L = luaEnv.L;
			// errFunc is the stack index of the pushed error handler. errFunc - 1 is therefore the
			// stack top before this call, and both the error paths and the final settop restore
			// that height.
			int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
			LuaAPI.xlua_pushasciistring(L, "start");
			// xlua_pgettable replaces the name at -1 with table[name] and leaves the table at -2.
			// A non-zero result is handled as a failed lookup.
			if (0 != LuaAPI.xlua_pgettable(L, -2))
			{
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			}
			
            if (!LuaAPI.lua_isfunction(L, -1))
            {
                // The message is pushed so it is on top of the stack when ThrowExceptionFromError
                // reads the error.
                LuaAPI.xlua_pushasciistring(L, "no such function start");
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            // Worked trace from an empty stack: handler at 1 (errFunc = 1), table at 2, function
            // at 3. pushvalue copies the table to 4, and remove(-3) drops index 2, leaving
            // handler, function and self at 1, 2 and 3. pcall then runs function(self, initParam),
            // and settop(0) leaves the stack as it was found.
            LuaAPI.lua_pushvalue(L,-2);
            LuaAPI.lua_remove(L,-3);
            
            translator.Push(L, initParam);
            
            
            // nargs is 2 because it counts self plus initParam. Zero results are requested, so
            // only the handler remains for settop to clear.
            if (LuaAPI.lua_pcall(L, 2, 0, errFunc) != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public void restart(LuaTable initParam)
        {
			IntPtr L = luaEnv.L;
			int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
			LuaAPI.xlua_pushasciistring(L, "restart");
			if (0 != LuaAPI.xlua_pgettable(L, -2))
			{
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			}
			
            if (!LuaAPI.lua_isfunction(L, -1))
            {
                LuaAPI.xlua_pushasciistring(L, "no such function restart");
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            LuaAPI.lua_pushvalue(L,-2);
            LuaAPI.lua_remove(L,-3);
            
            translator.Push(L, initParam);
            
            
            if (LuaAPI.lua_pcall(L, 2, 0, errFunc) != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public void update()
        {
			IntPtr L = luaEnv.L;
			int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
			LuaAPI.xlua_pushasciistring(L, "update");
			if (0 != LuaAPI.xlua_pgettable(L, -2))
			{
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			}
			
            if (!LuaAPI.lua_isfunction(L, -1))
            {
                LuaAPI.xlua_pushasciistring(L, "no such function update");
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            LuaAPI.lua_pushvalue(L,-2);
            LuaAPI.lua_remove(L,-3);
            
            
            
            // Only self is passed here, hence 1 argument.
            if (LuaAPI.lua_pcall(L, 1, 0, errFunc) != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public void lateUpdate()
        {
			IntPtr L = luaEnv.L;
			int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
			LuaAPI.xlua_pushasciistring(L, "lateUpdate");
			if (0 != LuaAPI.xlua_pgettable(L, -2))
			{
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			}
			
            if (!LuaAPI.lua_isfunction(L, -1))
            {
                LuaAPI.xlua_pushasciistring(L, "no such function lateUpdate");
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            LuaAPI.lua_pushvalue(L,-2);
            LuaAPI.lua_remove(L,-3);
            
            
            
            if (LuaAPI.lua_pcall(L, 1, 0, errFunc) != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public void ondestroy()
        {
			IntPtr L = luaEnv.L;
			int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
			LuaAPI.xlua_pushasciistring(L, "ondestroy");
			if (0 != LuaAPI.xlua_pgettable(L, -2))
			{
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			}
			
            if (!LuaAPI.lua_isfunction(L, -1))
            {
                LuaAPI.xlua_pushasciistring(L, "no such function ondestroy");
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            LuaAPI.lua_pushvalue(L,-2);
            LuaAPI.lua_remove(L,-3);
            
            
            
            if (LuaAPI.lua_pcall(L, 1, 0, errFunc) != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public void onAnimEvent(string param)
        {
			IntPtr L = luaEnv.L;
			int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
			LuaAPI.xlua_pushasciistring(L, "onAnimEvent");
			if (0 != LuaAPI.xlua_pgettable(L, -2))
			{
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			}
			
            if (!LuaAPI.lua_isfunction(L, -1))
            {
                LuaAPI.xlua_pushasciistring(L, "no such function onAnimEvent");
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            LuaAPI.lua_pushvalue(L,-2);
            LuaAPI.lua_remove(L,-3);
            // param goes after self as a Lua string, so nargs is 2 below.
            LuaAPI.lua_pushstring(L, param);
            
            
            if (LuaAPI.lua_pcall(L, 2, 0, errFunc) != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
    }
}
