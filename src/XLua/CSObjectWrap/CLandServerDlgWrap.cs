/*
 * Bridges CLandServerDlg to Lua through xLua. __Register exposes nine instance methods,
 * getter/setter pairs for the two button fields, a constructor, and two static entries on the
 * class table, Instance and SetShow. Instance callbacks fetch the dialog from stack slot 1 and
 * forward the call to the C# method of the same name. Before forwarding, they convert slot 2
 * onward into an int, a boolean, enums or a params array, as each signature needs. The static
 * callbacks skip the instance lookup, so their arguments start at slot 1. Every callback returns
 * how many values it pushed and turns any caught C# exception into a Lua error carrying the
 * exception text.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    public class CLandServerDlgWrap
    {
        /// <summary>
        /// The 9, 2, 2 passed to BeginObjectRegister match the nine METHOD_IDX, two GETTER_IDX and
        /// two SETTER_IDX registrations below. These counts have to move together with the
        /// registrations whenever a member is added or removed.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
            Type p = typeof(CLandServerDlg);
            Utils.BeginObjectRegister(p, L, objectTranslator, 0, 9, 2, 2, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitAll", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_InitAll));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Reload", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_Reload));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ConnectLogin", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_ConnectLogin));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginConnectFail", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_LoginConnectFail));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "DeleteAll", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_DeleteAll));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnMessage", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_OnMessage));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ConnectService", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_ConnectService));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ConnectFail", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_ConnectFail));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "onState", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_onState));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_bLandBtn", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._g_get_g_bLandBtn));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_bSignBtn", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._g_get_g_bSignBtn));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_bLandBtn", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._s_set_g_bLandBtn));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_bSignBtn", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._s_set_g_bSignBtn));
            Utils.EndObjectRegister(p, L, objectTranslator, null, null, null, null, null);
            // The class-side section adds __CreateInstance as the constructor and the static
            // functions under CLS_IDX. These are reached on the class itself, not on an instance.
            Utils.BeginClassRegister(p, L, new LuaDLL.lua_CSFunction(CLandServerDlgWrap.__CreateInstance), 3, 0, 0);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Instance", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_Instance_xlua_st_));
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetShow", new LuaDLL.lua_CSFunction(CLandServerDlgWrap._m_SetShow_xlua_st_));
            Utils.EndClassRegister(p, L, objectTranslator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // Only a bare call with nothing beyond the single stack slot builds a new dialog;
                // any argument makes the call fail with the constructor error.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    CLandServerDlg obj = new CLandServerDlg();
                    objectTranslator.Push(L, obj);
                    result = 1;
                }
                else
                {
                    result = LuaDLL.Lua.luaL_error(L, "invalid arguments to CLandServerDlg constructor!");
                }
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Instance_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // CLandServerDlg.Instance() is called without reading the stack, so any arguments
                // passed from Lua are ignored, and whatever it returns is pushed as the single
                // result.
                CLandServerDlg cLandServerDlg = CLandServerDlg.Instance();
                objectTranslator.Push(L, cLandServerDlg);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_InitAll(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // Like every instance callback here, this casts slot 1 to CLandServerDlg, so the
                // method has to be called on a dialog object with colon syntax.
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                // InitAll takes no arguments and produces no value, so the callback returns 0 and
                // nothing is pushed.
                cLandServerDlg.InitAll();
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Reload(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                // Reload, ConnectLogin, LoginConnectFail, DeleteAll and ConnectFail all follow
                // this same shape: the instance comes from slot 1 and no further slot is read.
                cLandServerDlg.Reload();
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_ConnectLogin(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                cLandServerDlg.ConnectLogin();
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_LoginConnectFail(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                cLandServerDlg.LoginConnectFail();
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_DeleteAll(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                cLandServerDlg.DeleteAll();
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnMessage(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                // xlua_tointeger reads slot 2 as an integer, so dlg:OnMessage(3) passes 3 as
                // itype. The value is not type-checked before conversion.
                int itype = LuaDLL.Lua.xlua_tointeger(L, 2);
                cLandServerDlg.OnMessage(itype);
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_ConnectService(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truth rules: nil and false become false and every
                // other value, including 0, becomes true. dlg:ConnectService(0) therefore passes
                // true.
                bool flag = LuaDLL.Lua.lua_toboolean(L, 2);
                cLandServerDlg.ConnectService(flag);
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_ConnectFail(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                cLandServerDlg.ConnectFail();
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_onState(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                // The two enum values come from slots 2 and 3 in this order, type first and then
                // state.
                GEventType type;
                // Get reads each enum slot through the translator into its out variable, so slot 2
                // must hold a GEventType and slot 3 a GEventTypeState.
                objectTranslator.Get<GEventType>(L, 2, out type);
                GEventTypeState state;
                objectTranslator.Get<GEventTypeState>(L, 3, out state);
                // Every argument from slot 4 onward is gathered into the params array, so
                // onState(t, s, a, b) passes {a, b} as args.
                object[] args = objectTranslator.GetParams<object>(L, 4);
                // The two enums and the collected extra arguments are forwarded together in one
                // call, and nothing is pushed back.
                cLandServerDlg.onState(type, state, args);
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_SetShow_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                // SetShow is static, so there is no receiver in slot 1. The flag is read from slot
                // 1 itself, which means CLandServerDlg.SetShow(true) passes true.
                bool value = LuaDLL.Lua.lua_toboolean(L, 1);
                CLandServerDlg.SetShow(value);
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_g_bLandBtn(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                // The button stored in the field is pushed through the translator as the getter's
                // single result.
                objectTranslator.Push(L, cLandServerDlg.g_bLandBtn);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_g_bSignBtn(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, cLandServerDlg.g_bSignBtn);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_g_bLandBtn(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                // The setter reads the instance from slot 1 and the new value from slot 2, and
                // GetObject converts that value to UnityEngine.UI.Button before it is stored.
                cLandServerDlg.g_bLandBtn = (UnityEngine.UI.Button)objectTranslator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_g_bSignBtn(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CLandServerDlg cLandServerDlg = (CLandServerDlg)objectTranslator.FastGetCSObj(L, 1);
                // This mirrors the g_bLandBtn setter; only the field that receives the converted
                // Button differs.
                cLandServerDlg.g_bSignBtn = (UnityEngine.UI.Button)objectTranslator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }
    }
}
