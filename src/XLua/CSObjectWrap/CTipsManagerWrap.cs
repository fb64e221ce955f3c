/*
 * Gives Lua access to three static members of CTipsManager: Instance, ShowNormalTips and S2C_Tips,
 * all registered on the class table. The instance side gets no methods, and construction from Lua
 * always fails. Each callback reads plain arguments starting at slot 1, since static calls have no
 * receiver, and turns a .NET exception into a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class CTipsManagerWrap 
    {
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            // Calling the class table from Lua always raises this error, so scripts must obtain
            // objects through Instance.
            return LuaAPI.luaL_error(L, "CTipsManager does not have a constructor!");
        }
        
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(CTipsManager);
			// Zero counts and no METHOD_IDX entries, so a CTipsManager pushed to Lua exposes none
			// of its instance members through this wrapper.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 4, 0, 0);
			
			
			// CLS_IDX entries sit on the class table, so scripts call them with a dot rather than
			// a colon.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "Instance", _m_Instance_xlua_st_);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "ShowNormalTips", _m_ShowNormalTips_xlua_st_);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "S2C_Tips", _m_S2C_Tips_xlua_st_);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		
		
		
		
		
		
		
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Instance_xlua_st_(RealStatePtr L)
        {
		    try {
            
            
			    
				{
					ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
					CTipsManager __cl_gen_ret = CTipsManager.Instance(  );
					// Pushes whatever Instance returns as the single result.
					translator.Push(L, __cl_gen_ret);
				        
				    

				    
				    
				    
				    return 1;
				}
				
            
            
            
		    } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowNormalTips_xlua_st_(RealStatePtr L)
        {
		    try {
            
            {
                // Static callbacks start at slot 1 because there is no receiver; the tip text is
                // read with no type check.
                string tip = LuaAPI.lua_tostring(L, 1);
                
                CTipsManager.ShowNormalTips( tip );
                
                
                
                return 0;
            }
            
            
        } catch(System.Exception __gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
        }
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_S2C_Tips_xlua_st_(RealStatePtr L)
        {
		    try {
            
            {
                // Slots 1 and 2 are read without type checks, in the order tipsID then notice.
                int tipsID = LuaAPI.xlua_tointeger(L, 1);
                string notice = LuaAPI.lua_tostring(L, 2);
                
                CTipsManager.S2C_Tips( tipsID, notice );
                
                
                
                return 0;
            }
            
            
        } catch(System.Exception __gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
        }
        }
        
        
		
		
		
		
    }
}
