/*
 * Exposes the DialogManager class to Lua through xLua. __Register puts one static callback for
 * each instance method, field getter and field setter on the object side, and puts the
 * constructor, the static Instance and Destroy calls and the _instance accessors on the class
 * side. The instance callbacks follow one path: find the ObjectTranslator for the Lua state, read
 * the manager from stack slot 1, convert the remaining slots, call DialogManager, push any results
 * and return how many were pushed. C# exceptions are caught and raised as Lua errors carrying the
 * exception text. __Register must run on a Lua state before scripts there can reach these members.
 */
namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    using LuaAPI = XLua.LuaDLL.Lua;
    /// <summary>
    /// Holds no state of its own. All data read or written here lives on DialogManager instances or
    /// in its static _instance field.
    /// </summary>
    public class DialogManagerWrap 
    {
        
        public DialogManagerWrap()
        {
        }
        
        /// <summary>
        /// Each RegisterFunc call belongs to the section opened by the nearest Begin call before
        /// it. A new member must be registered between the matching Begin and End calls, and its
        /// counts must be updated.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(DialogManager);
            // The 15, 3 and 3 equal the numbers of METHOD_IDX, GETTER_IDX and SETTER_IDX
            // registrations that follow. Adding or removing an exposed member means changing the
            // matching count here.
            Utils.BeginObjectRegister(type, L, translator, 0, 15, 3, 3, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddDlg", _m_AddDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "DelDlg", _m_DelDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "DelDlgIdx", _m_DelDlgIdx);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "DelTop", _m_DelTop);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "DelAllDlg", _m_DelAllDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckMainDlg", _m_CheckMainDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowDlg", _m_ShowDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CloseDlg", _m_CloseDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowOrCloseDlg", _m_ShowOrCloseDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "TryGetShowingDlg", _m_TryGetShowingDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "TryGetDlg", _m_TryGetDlg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAllDlgActive", _m_SetAllDlgActive);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetUITabName", _m_GetUITabName);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetUIRequire", _m_GetUIRequire);
            // Each of the three layer fields gets a getter and a setter under the same name. Lua
            // can then read and assign mgr.m_TopUI as if it were a plain field.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_BottomUI", _g_get_m_BottomUI);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MiddleUI", _g_get_m_MiddleUI);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_TopUI", _g_get_m_TopUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_BottomUI", _s_set_m_BottomUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MiddleUI", _s_set_m_MiddleUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_TopUI", _s_set_m_TopUI);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Passing __CreateInstance lets Lua call DialogManager as a constructor. The last two
            // counts, 1 and 1, match the single class getter and single class setter registered
            // for _instance.
            Utils.BeginClassRegister(type, L, __CreateInstance, 3, 1, 1);
            // Static members are reached with a dot rather than a colon, so their callbacks below
            // read no manager from slot 1.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Instance", _m_Instance_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Destroy", _m_Destroy_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "_instance", _g_get__instance);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "_instance", _s_set__instance);
            Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// The attribute lets a static method be handed to native Lua as a callback on
        /// ahead-of-time compiled platforms. Every callback in this class carries it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a call with exactly one value on the Lua stack builds an instance. Any
                // other count leaves the try block without returning and reaches the
                // invalid-arguments error below.
                if ((LuaAPI.lua_gettop(L) == 1))
                {
                    DialogManager gen_ret = new DialogManager();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                // luaL_error raises a Lua error and does not return normally. The int returned
                // here only satisfies the C# signature, and the same holds for every catch block
                // in this class.
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
            return LuaAPI.luaL_error(L, "invalid arguments to DialogManager constructor!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Instance_xlua_st_(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                {
                    // Whatever Instance returns is pushed as the one result.
                    DialogManager gen_ret = DialogManager.Instance();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Destroy_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    // Returns 0 because Destroy gives Lua no value back.
                    DialogManager.Destroy();
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_AddDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the manager only when Lua uses colon syntax, as in mgr:AddDlg(dlg).
                // A value of another type there makes the cast throw, and the catch turns that
                // into a Lua error.
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted to CDialogBase and passed straight to AddDlg; nothing here
                // checks it for null.
                CDialogBase dialog = (CDialogBase)translator.GetObject(L, 2, typeof(CDialogBase));
                gen_to_be_invoked.AddDlg( dialog);
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_DelDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Takes the same two slots as AddDlg: the manager, then the dialog object to
                // remove.
                CDialogBase dialog = (CDialogBase)translator.GetObject(L, 2, typeof(CDialogBase));
                gen_to_be_invoked.DelDlg( dialog);
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_DelDlgIdx(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // The index is read from slot 2 as an integer with no Lua type check first. Any
                // range checking is left to DelDlgIdx.
                int t = LuaAPI.xlua_tointeger(L, 2);
                gen_to_be_invoked.DelDlgIdx( t);
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_DelTop(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Reads nothing past slot 1, so extra Lua arguments are ignored.
                gen_to_be_invoked.DelTop(  );
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_DelAllDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Same shape as DelTop: only the manager is read and no result is pushed.
                gen_to_be_invoked.DelAllDlg(  );
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_CheckMainDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Same shape as DelTop, calling CheckMainDlg on the manager.
                gen_to_be_invoked.CheckMainDlg(  );
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Release(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Same shape again; Release is invoked on the manager in slot 1 and Lua receives
                // nothing back.
                gen_to_be_invoked.Release(  );
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ShowDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // For mgr:ShowDlg(5, parms), slots 1 to 3 hold the manager, 5 and parms. The id is
                // read from slot 2 here.
                int id = LuaAPI.xlua_tointeger(L, 2);
                // Slot 3 must convert to a string array before ShowDlg runs.
                string[] parms = (string[])translator.GetObject(L, 3, typeof(string[]));
                
                    // The CDialogBase that ShowDlg returns is pushed as the single result, so Lua
                    // can keep working with that dialog.
                    CDialogBase gen_ret = gen_to_be_invoked.ShowDlg( id, parms);
                    translator.Push(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_CloseDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                int id = LuaAPI.xlua_tointeger(L, 2);
                // Only the id in slot 2 is read, and CloseDlg gives Lua nothing back.
                gen_to_be_invoked.CloseDlg( id);
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ShowOrCloseDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                int id = LuaAPI.xlua_tointeger(L, 2);
                string[] parms = (string[])translator.GetObject(L, 3, typeof(string[]));
                // Uses the same argument layout as ShowDlg. Choosing between showing and closing
                // is left to DialogManager, and no result is returned.
                gen_to_be_invoked.ShowOrCloseDlg( id, parms);
                return 0;
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_TryGetShowingDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                int id = LuaAPI.xlua_tointeger(L, 2);
                // Lua has no out parameters, so the dialog filled in by TryGetShowingDlg is
                // returned to Lua as a second value.
                CDialogBase dlg;
                
                    bool gen_ret = gen_to_be_invoked.TryGetShowingDlg( id, out dlg);
                    // The boolean is pushed first and the dialog second, so Lua writes ok, dlg =
                    // mgr:TryGetShowingDlg(id). Returning 2 tells Lua to take both values.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    translator.Push(L, dlg);
                    return 2;
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_TryGetDlg(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                int id = LuaAPI.xlua_tointeger(L, 2);
                CDialogBase cdlg;
                
                    // Mirrors TryGetShowingDlg, with the same two results in the same order; only
                    // the DialogManager method called differs.
                    bool gen_ret = gen_to_be_invoked.TryGetDlg( id, out cdlg);
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    translator.Push(L, cdlg);
                    return 2;
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetAllDlgActive(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // The argument count picks the overload. Three stack values mean both flags were
                // passed, and two mean only bActive was passed.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Both flags must be real Lua booleans. A number or nil in either slot fails this
                // test, and the call falls through to the two-argument check.
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN)
                {
                    bool bActive = LuaAPI.lua_toboolean(L, 2);
                    bool except = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.SetAllDlgActive( bActive, except );
                    
                    
                    
                    return 0;
                }
                // For example, mgr:SetAllDlgActive(false) leaves two values on the stack and calls
                // SetAllDlgActive(false, true), so except defaults to true.
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN)
                {
                    bool bActive = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.SetAllDlgActive( bActive, true );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
            // Reached when neither branch matched, for example mgr:SetAllDlgActive(1), or a
            // three-argument call where one flag is not a boolean.
            return LuaAPI.luaL_error(L, "invalid arguments to DialogManager.SetAllDlgActive!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetUITabName(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                int uiid = LuaAPI.xlua_tointeger(L, 2);
                
                    // The string from GetUITabName is pushed with lua_pushstring as the single
                    // result.
                    string gen_ret = gen_to_be_invoked.GetUITabName( uiid);
                    LuaAPI.lua_pushstring(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetUIRequire(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                int uiid = LuaAPI.xlua_tointeger(L, 2);
                
                    // Follows the same pattern as GetUITabName: an integer id in slot 2 and one
                    // string result.
                    string gen_ret = gen_to_be_invoked.GetUIRequire( uiid);
                    LuaAPI.lua_pushstring(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, ("c# exception:" + gen_e));
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get__instance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                // Reads the static field directly, so Lua sees whatever _instance holds right now,
                // without going through Instance().
                translator.Push(L, DialogManager._instance);
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returns the one pushed value; an exception leaves through the error path above
            // instead.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_m_BottomUI(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Answers Lua's read of mgr.m_BottomUI by pushing the GameObject stored in that
                // field.
                translator.Push(L, gen_to_be_invoked.m_BottomUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_m_MiddleUI(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Same as the bottom-layer getter, for m_MiddleUI.
                translator.Push(L, gen_to_be_invoked.m_MiddleUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_m_TopUI(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Same as the bottom-layer getter, for m_TopUI.
                translator.Push(L, gen_to_be_invoked.m_TopUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set__instance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                // A class setter has no manager in slot 1, so the new value is read from slot 1
                // itself. The assignment writes the shared static field directly, bypassing
                // Instance and Destroy.
                DialogManager._instance = (DialogManager)translator.GetObject(L, 1, typeof(DialogManager));
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_m_BottomUI(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Slot 1 is the manager and slot 2 is the assigned value, so mgr.m_BottomUI = go
                // stores go. GetObject converts the value to GameObject before the cast.
                gen_to_be_invoked.m_BottomUI = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returns 0 because an assignment gives Lua no value back.
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_m_MiddleUI(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Same two-slot layout as the m_BottomUI setter, writing m_MiddleUI.
                gen_to_be_invoked.m_MiddleUI = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_m_TopUI(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DialogManager gen_to_be_invoked = (DialogManager)translator.FastGetCSObj(L, 1);
                // Same two-slot layout as the m_BottomUI setter, writing m_TopUI.
                gen_to_be_invoked.m_TopUI = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
