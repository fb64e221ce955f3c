/*
 * Exposes ServerConstDB to Lua through xLua: __Register builds the instance table, holding the
 * Load method, and the class table, holding static Init, GetData, Release and the g_Instance
 * property, and binds each name to a callback below. Each callback finds the ObjectTranslator for
 * the Lua state, reads its arguments from the Lua stack by position, calls the matching
 * ServerConstDB member and returns the count of values it pushed. A C# exception is caught and
 * raised as a Lua error with luaL_error, so the calling script sees it as an error. Lua code can
 * reach these names only after __Register has run on that state.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    public class ServerConstDBWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ServerConstDB);
            // The size hints passed here match the registrations that follow: one instance method
            // and no metamethods, getters or setters.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Load", new LuaDLL.lua_CSFunction(ServerConstDBWrap._m_Load));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // __CreateInstance becomes the function Lua runs when it calls the class table as a
            // constructor; the last two counts cover the single static getter and setter for
            // g_Instance.
            Utils.BeginClassRegister(type, L, new LuaDLL.lua_CSFunction(ServerConstDBWrap.__CreateInstance), 4, 1, 1);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Init", new LuaDLL.lua_CSFunction(ServerConstDBWrap._m_Init_xlua_st_));
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetData", new LuaDLL.lua_CSFunction(ServerConstDBWrap._m_GetData_xlua_st_));
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Release", new LuaDLL.lua_CSFunction(ServerConstDBWrap._m_Release_xlua_st_));
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "g_Instance", new LuaDLL.lua_CSFunction(ServerConstDBWrap._g_get_g_Instance));
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "g_Instance", new LuaDLL.lua_CSFunction(ServerConstDBWrap._s_set_g_Instance));
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // When Lua calls ServerConstDB() the class table is the only stack value, so a
                // call with any argument skips this branch and ends in the invalid-arguments error
                // below.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    ServerConstDB obj = new ServerConstDB();
                    translator.Push(L, obj);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to ServerConstDB constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetData_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Static calls carry no self, so the lookup key is the first stack slot.
                string arg = LuaDLL.Lua.lua_tostring(L, 1);
                ServerConstData obj = ServerConstDB.GetData(arg);
                translator.Push(L, obj);
                // Returning 1 tells Lua that one value, the pushed ServerConstData, is the call's
                // result.
                result = 1;
            }
            catch (Exception e)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ServerConstDB.Init();
                // Init pushes nothing, so zero results are reported to Lua.
                result = 0;
            }
            catch (Exception e)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Load(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Called as obj:Load() from Lua, the object is in slot 1; if that slot is not a
                // ServerConstDB, the cast or the call throws and the catch turns it into a Lua
                // error.
                ServerConstDB csObj = (ServerConstDB) translator.FastGetCSObj(L, 1);
                csObj.Load();
                result = 0;
            }
            catch (Exception e)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Release_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ServerConstDB.Release();
                result = 0;
            }
            catch (Exception e)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_g_Instance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Whatever g_Instance holds at this moment is pushed, so Lua reads the current
                // value of the static field.
                translator.Push(L, ServerConstDB.g_Instance);
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_g_Instance(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // For a static setter the assigned Lua value sits in slot 1; it is converted to
                // ServerConstDB before being stored.
                ServerConstDB.g_Instance = (ServerConstDB) translator.GetObject(L, 1, typeof(ServerConstDB));
                result = 0;
            }
            catch (Exception e)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return result;
        }
    }
}
