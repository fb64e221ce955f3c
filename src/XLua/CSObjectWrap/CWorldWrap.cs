/*
 * Exposes the CWorld class to Lua through xLua. __Register fills the per-instance method, getter
 * and setter tables, then the class table with a constructor, two static methods and the static
 * g_instance field. Each callback takes the ObjectTranslator for the calling Lua state and, for
 * instance members, reads the target CWorld from stack slot 1. It converts the remaining slots to
 * C# values, calls CWorld, pushes any result and returns the number of values left for Lua. A C#
 * exception is re-raised as a Lua error. Three members choose a CWorld overload from the argument
 * count and Lua types.
 */
namespace XLua.CSObjectWrap
{
    using System;
	using XLua;
    using System.Collections.Generic;
    using LuaAPI = XLua.LuaDLL.Lua;

    /// <summary>
    /// Holds no state of its own. Every callback looks up its translator from the Lua state pointer
    /// on each call, so the same static callbacks serve any Lua state that registered CWorld.
    /// </summary>
    public class CWorldWrap 
	{
		/// <summary>
		/// Binds CWorld into the Lua state L. The steps run in this order because each RegisterFunc
		/// writes into tables that the preceding Begin call left on the Lua stack, at the Utils
		/// index constants. Every instance registration must stay between BeginObjectRegister and
		/// EndObjectRegister, and every class registration between BeginClassRegister and
		/// EndClassRegister.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			// The translator maps between Lua values and C# objects for this state. It is passed
			// to both Begin and End calls so the finished tables are tied to CWorld for this L.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(CWorld);
			// The counts passed here match the registrations that follow: 29 METHOD_IDX entries, 5
			// GETTER_IDX entries and 4 SETTER_IDX entries. Adding or removing a registration means
			// changing the matching count too.
			Utils.BeginObjectRegister(type, L, translator, 0, 29, 5, 4, -1);
			
			// The string is the key Lua code looks up, and the C# call inside the callback is what
			// reaches CWorld. Renaming one side does not rename the other, so Lua callers break if
			// only the string changes.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateOtherPlayerData", _m_CreateOtherPlayerData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateMyPlayerData", _m_CreateMyPlayerData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitSceneIdLst", _m_InitSceneIdLst);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ChangeSceneIdLst", _m_ChangeSceneIdLst);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ChangePlace", _m_ChangePlace);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "JumpOilField", _m_JumpOilField);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "JumpMainCity", _m_JumpMainCity);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "EnterTown", _m_EnterTown);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetTownData", _m_GetTownData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBuildingData", _m_GetBuildingData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetTownLst", _m_GetTownLst);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateBuildingAttr", _m_UpdateBuildingAttr);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "S2C_MovBuilding", _m_S2C_MovBuilding);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "S2C_AddBuilding", _m_S2C_AddBuilding);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "S2C_UpBuilding", _m_S2C_UpBuilding);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "S2C_DelBuilding", _m_S2C_DelBuilding);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckDimondEnough", _m_CheckDimondEnough);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckDollarEnough", _m_CheckDollarEnough);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "S2C_RoadInit", _m_S2C_RoadInit);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "S2C_RoadAdd", _m_S2C_RoadAdd);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "S2C_RoadDel", _m_S2C_RoadDel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateMyAttr", _m_UpdateMyAttr);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetTownLv", _m_GetTownLv);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBankIndex", _m_GetBankIndex);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetMaxHoldBankOilNum", _m_GetMaxHoldBankOilNum);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetMaxExploitBankOilNum", _m_GetMaxExploitBankOilNum);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetCamelChipNum", _m_GetCamelChipNum);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetCamelChipMoney", _m_GetCamelChipMoney);
			// MyCTown gets a getter and no setter. The other four fields below get both.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "MyCTown", _g_get_MyCTown);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MyCamera", _g_get_m_MyCamera);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_MyPlayerData", _g_get_g_MyPlayerData);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_OtherPlayerData", _g_get_g_OtherPlayerData);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Timer", _g_get_g_Timer);
			// Each setter receives the CWorld in slot 1 and the new value in slot 2, as
			// _s_set_m_MyCamera and the others read them.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MyCamera", _s_set_m_MyCamera);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_MyPlayerData", _s_set_g_MyPlayerData);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_OtherPlayerData", _s_set_g_OtherPlayerData);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Timer", _s_set_g_Timer);
			
			// Closes the instance tables for CWorld before the class table is started, so the
			// stack holds only one set of registration tables at a time.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
			// __CreateInstance becomes the function that runs when Lua calls the class itself, as
			// in CWorld().
			Utils.BeginClassRegister(type, L, __CreateInstance, 3, 1, 1);
			
			// Static members go under CLS_IDX. Their callbacks read no instance from slot 1,
			// unlike the METHOD_IDX callbacks above.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "Instance", _m_Instance_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "Destroy", _m_Destroy_xlua_st_);
			
			// The static field g_instance is readable and writable from Lua through this getter
			// and setter pair.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "g_instance", _g_get_g_instance);
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "g_instance", _s_set_g_instance);
			
			// After this call, Lua code can reach CWorld's static members and constructor by name.
			Utils.EndClassRegister(type, L, translator);
		}
		
		/// <summary>
		/// The attribute marks the static method as a native callback, so Lua can call it on
		/// ahead-of-time compiled platforms. Every callback in this class carries it and returns
		/// the number of values it pushed.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            try {
                
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A call like CWorld() arrives with the class table as its only stack value, so a
                // top of 1 means no constructor arguments. Any extra argument skips this branch
                // and reaches the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    CWorld gen_ret = new CWorld();
                    // The new CWorld is pushed as one Lua value, and the return of 1 tells Lua how
                    // many results to take.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(Exception gen_e) {
                // The exception text, including its type and message, goes to Lua as an error.
                // luaL_error raises the error, and its int result is returned only so the method
                // has a return value.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count does not match, because the matching branch
            // returns from inside the try block.
            return LuaAPI.luaL_error(L, "invalid arguments to CWorld constructor!");
            
        }
        
		/// <summary>
		/// Static, so nothing is read from the stack. Arguments passed from Lua are ignored because
		/// the stack top is never checked.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Instance_xlua_st_(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                {
                    
                    
                    // Whatever CWorld.Instance returns is pushed as the single result. Lua code
                    // using Instance gets the same object identity that the translator maps for
                    // that C# reference.
                    CWorld gen_ret = CWorld.Instance(  );
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Needs no translator, since Destroy takes no arguments and returns nothing. The return of
		/// 0 leaves no values for Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Destroy_xlua_st_(IntPtr L)
        {
            try {
            
            
                {
                    
                    
                    CWorld.Destroy(  );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Shows the shape shared by every instance method below. The translator is looked up, the
        /// CWorld is read from slot 1, arguments come from slot 2 on, CWorld is called, and the
        /// result count is returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Release(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // FastGetCSObj reads slot 1 as the target object. Calling with a dot instead of a
			    // colon shifts the arguments, and if slot 1 does not hold a CWorld, the cast or
			    // the call throws. The catch below turns that into a Lua error.
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
                
                
                {
                    
                    gen_to_be_invoked.Release(  );
                    
                    
                    
                    // Release returns void, so no value is pushed and Lua receives nothing.
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes one argument in slot 2 after the CWorld in slot 1, and forwards it unchanged to
        /// CWorld.CreateOtherPlayerData.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateOtherPlayerData(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                // The object from slot 2 is cast straight to PlayerData. A value of another type
                // throws InvalidCastException, which becomes a Lua error.
                PlayerData gen_param_player = (PlayerData)translator.GetObject(L, 2, typeof(PlayerData));
                
                
                {
                    
                    gen_to_be_invoked.CreateOtherPlayerData( gen_param_player );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_CreateOtherPlayerData. Only the CWorld method called differs, so both
        /// take a PlayerData in slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateMyPlayerData(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                PlayerData gen_param_player = (PlayerData)translator.GetObject(L, 2, typeof(PlayerData));
                
                
                {
                    
                    gen_to_be_invoked.CreateMyPlayerData( gen_param_player );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 must convert to a List&lt;SceneNetData&gt;. Any other object fails the cast and
        /// raises a Lua error rather than reaching InitSceneIdLst.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InitSceneIdLst(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                System.Collections.Generic.List<SceneNetData> gen_param_lst = (System.Collections.Generic.List<SceneNetData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<SceneNetData>));
                
                
                {
                    
                    gen_to_be_invoked.InitSceneIdLst( gen_param_lst );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same argument handling as _m_InitSceneIdLst, calling ChangeSceneIdLst with the list from
        /// slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ChangeSceneIdLst(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                System.Collections.Generic.List<SceneNetData> gen_param_lst = (System.Collections.Generic.List<SceneNetData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<SceneNetData>));
                
                
                {
                    
                    gen_to_be_invoked.ChangeSceneIdLst( gen_param_lst );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments. The stack top is not checked, so extra Lua arguments are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ChangePlace(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
                
                
                {
                    
                    gen_to_be_invoked.ChangePlace(  );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Returns the boolean from JumpOilField as one Lua result. Extra Lua arguments are
        /// ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_JumpOilField(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    bool gen_ret = gen_to_be_invoked.JumpOilField(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Chooses between two ways of calling JumpMainCity by looking at the stack, where the
        /// count includes the CWorld in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_JumpMainCity(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
            
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // For world:JumpMainCity(true), the count is 2 and slot 2 is a boolean, so true is
                // passed. A number or string in slot 2 fails the type test and falls to the
                // invalid-arguments error.
                if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN))
                {
                    bool _init = LuaAPI.lua_toboolean(L, 2);
                    
                    bool gen_ret = gen_to_be_invoked.JumpMainCity( _init );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                // For world:JumpMainCity(), only the CWorld is on the stack, so the count is 1 and
                // the wrapper passes false explicitly.
                if(gen_param_count == 1)
                {
                    
                    bool gen_ret = gen_to_be_invoked.JumpMainCity( false );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any count other than 1 or 2, or for a non-boolean second argument. For
            // example, world:JumpMainCity(1) ends here.
            return LuaAPI.luaL_error(L, "invalid arguments to CWorld.JumpMainCity!");
        }
        
        /// <summary>
        /// Reads a town id from slot 2 and a CTownData from slot 3. Neither slot is type-checked
        /// before conversion.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_EnterTown(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                // xlua_tointeger yields a 32-bit int with no type test. A non-numeric or missing
                // value gets whatever Lua's integer conversion gives rather than an error here.
                int _townId = LuaAPI.xlua_tointeger(L, 2);
                CTownData _data = (CTownData)translator.GetObject(L, 3, typeof(CTownData));
                
                {
                    
                    gen_to_be_invoked.EnterTown( _townId, _data );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Passes the role id from slot 2 and the town id from slot 3 to GetTownData, then pushes
        /// the returned CTownData as one Lua value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetTownData(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                
                {
                    
                    CTownData gen_ret = gen_to_be_invoked.GetTownData( _roleId, _townId );
                    translator.Push(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Three integer keys from slots 2 to 4 select the building, in the order role, town,
        /// building. Swapping them in Lua passes the wrong ids without any error from this wrapper.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetBuildingData(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                int _buildingId = LuaAPI.xlua_tointeger(L, 4);
                
                {
                    
                    BuildingNetData gen_ret = gen_to_be_invoked.GetBuildingData( _roleId, _townId, _buildingId );
                    translator.Push(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Pushes the SceneNetData array from GetTownLst through the translator as a single Lua
        /// value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetTownLst(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _playerId = LuaAPI.xlua_tointeger(L, 2);
                
                {
                    
                    SceneNetData[] gen_ret = gen_to_be_invoked.GetTownLst( _playerId );
                    translator.Push(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads role id, town id, attribute key and amount from slots 2 to 5, in that order.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateBuildingAttr(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                // lua_tostring converts slot 4 to a C# string. A Lua number is converted to its
                // text form.
                string _key = LuaAPI.lua_tostring(L, 4);
                int _num = LuaAPI.xlua_tointeger(L, 5);
                
                {
                    
                    gen_to_be_invoked.UpdateBuildingAttr( _roleId, _townId, _key, _num );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The building handlers take a role id in slot 2. MovBuilding, AddBuilding and UpBuilding
        /// then take a List&lt;BuildingNetData&gt; in slot 3, and DelBuilding takes an integer uuid
        /// instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_S2C_MovBuilding(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                System.Collections.Generic.List<BuildingNetData> _lst = (System.Collections.Generic.List<BuildingNetData>)translator.GetObject(L, 3, typeof(System.Collections.Generic.List<BuildingNetData>));
                
                {
                    
                    gen_to_be_invoked.S2C_MovBuilding( _roleId, _lst );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same argument layout as _m_S2C_MovBuilding, calling S2C_AddBuilding.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_S2C_AddBuilding(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                System.Collections.Generic.List<BuildingNetData> _lst = (System.Collections.Generic.List<BuildingNetData>)translator.GetObject(L, 3, typeof(System.Collections.Generic.List<BuildingNetData>));
                
                {
                    
                    gen_to_be_invoked.S2C_AddBuilding( _roleId, _lst );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same argument layout as _m_S2C_MovBuilding, calling S2C_UpBuilding.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_S2C_UpBuilding(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                System.Collections.Generic.List<BuildingNetData> _lst = (System.Collections.Generic.List<BuildingNetData>)translator.GetObject(L, 3, typeof(System.Collections.Generic.List<BuildingNetData>));
                
                {
                    
                    gen_to_be_invoked.S2C_UpBuilding( _roleId, _lst );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Deletes by integer uuid in slot 3 rather than by a list.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_S2C_DelBuilding(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _uuid = LuaAPI.xlua_tointeger(L, 3);
                
                {
                    
                    gen_to_be_invoked.S2C_DelBuilding( _roleId, _uuid );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Picks a CheckDimondEnough overload from the argument count, which includes the CWorld in
        /// slot 1, and from the Lua types.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CheckDimondEnough(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
            
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // For world:CheckDimondEnough(30, true), the count is 3 with a number and a
                // boolean, so CheckDimondEnough(30, true) runs. Only a plain Lua number passes
                // this type test, not a 64-bit integer object.
                if(gen_param_count == 3&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                {
                    int count = LuaAPI.xlua_tointeger(L, 2);
                    bool showTips = LuaAPI.lua_toboolean(L, 3);
                    
                    bool gen_ret = gen_to_be_invoked.CheckDimondEnough( count, showTips );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                // Without the flag, CheckDimondEnough is called with the count alone, so CWorld
                // decides what a call without showTips means.
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))
                {
                    int count = LuaAPI.xlua_tointeger(L, 2);
                    
                    bool gen_ret = gen_to_be_invoked.CheckDimondEnough( count );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when neither branch matches. For example, world:CheckDimondEnough(30, "yes")
            // has count 3 but a string in slot 3, and count 3 fails the two-argument test.
            return LuaAPI.luaL_error(L, "invalid arguments to CWorld.CheckDimondEnough!");
        }
        
        /// <summary>
        /// Same dispatch as _m_CheckDimondEnough, but the count is read as a long. It also accepts
        /// xLua's 64-bit integer values, so amounts beyond the 32-bit range can be passed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CheckDollarEnough(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
            
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // For world:CheckDollarEnough(500, true), slot 2 is a number and slot 3 a boolean,
                // so lua_toint64 gives 500 and CheckDollarEnough(500, true) runs.
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) || LuaAPI.lua_isint64(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                {
                    long count = LuaAPI.lua_toint64(L, 2);
                    bool showTips = LuaAPI.lua_toboolean(L, 3);
                    
                    bool gen_ret = gen_to_be_invoked.CheckDollarEnough( count, showTips );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                // With only the count given, CheckDollarEnough is called without showTips. A
                // missing or non-numeric count falls through to the error below.
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) || LuaAPI.lua_isint64(L, 2)))
                {
                    long count = LuaAPI.lua_toint64(L, 2);
                    
                    bool gen_ret = gen_to_be_invoked.CheckDollarEnough( count );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to CWorld.CheckDollarEnough!");
        }
        
        /// <summary>
        /// Takes an integer road id in slot 2 and a string in slot 3, which is passed unchanged to
        /// S2C_RoadInit.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_S2C_RoadInit(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roadId = LuaAPI.xlua_tointeger(L, 2);
                string _road = LuaAPI.lua_tostring(L, 3);
                
                {
                    
                    gen_to_be_invoked.S2C_RoadInit( _roadId, _road );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes a role id and a List&lt;RoadNetData&gt;. A slot 3 value that fails the cast raises
        /// a Lua error before S2C_RoadAdd runs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_S2C_RoadAdd(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                System.Collections.Generic.List<RoadNetData> _lst = (System.Collections.Generic.List<RoadNetData>)translator.GetObject(L, 3, typeof(System.Collections.Generic.List<RoadNetData>));
                
                {
                    
                    gen_to_be_invoked.S2C_RoadAdd( _roleId, _lst );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Mirrors _m_S2C_DelBuilding for roads, passing the role id and the uuid as ints.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_S2C_RoadDel(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _uuid = LuaAPI.xlua_tointeger(L, 3);
                
                {
                    
                    gen_to_be_invoked.S2C_RoadDel( _roleId, _uuid );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads two string keys from slots 2 and 3 and a 64-bit amount from slot 4, with no type
        /// checks.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateMyAttr(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                string _nameKey = LuaAPI.lua_tostring(L, 2);
                string _numKey = LuaAPI.lua_tostring(L, 3);
                // Unlike the int amount in _m_UpdateBuildingAttr, this amount is read as a long,
                // so it keeps values beyond the 32-bit range.
                long _num = LuaAPI.lua_toint64(L, 4);
                
                {
                    
                    gen_to_be_invoked.UpdateMyAttr( _nameKey, _numKey, _num );
                    
                    
                    
                    return 0;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Pushes the int result as a Lua integer, and the return of 1 tells Lua there is one
        /// result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetTownLv(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                
                {
                    
                    int gen_ret = gen_to_be_invoked.GetTownLv( _roleId, _townId );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Passes role id, town id and uuid from slots 2 to 4, in that order, and returns the int
        /// index as one Lua value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetBankIndex(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                int _uuid = LuaAPI.xlua_tointeger(L, 4);
                
                {
                    
                    int gen_ret = gen_to_be_invoked.GetBankIndex( _roleId, _townId, _uuid );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same two integer keys as _m_GetTownLv, returning the int from GetMaxHoldBankOilNum.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetMaxHoldBankOilNum(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                
                {
                    
                    int gen_ret = gen_to_be_invoked.GetMaxHoldBankOilNum( _roleId, _townId );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same two integer keys as _m_GetTownLv, returning the int from GetMaxExploitBankOilNum.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetMaxExploitBankOilNum(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                
                {
                    
                    int gen_ret = gen_to_be_invoked.GetMaxExploitBankOilNum( _roleId, _townId );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same two integer keys as _m_GetTownLv, returning the int from GetCamelChipNum.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetCamelChipNum(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                
                {
                    
                    int gen_ret = gen_to_be_invoked.GetCamelChipNum( _roleId, _townId );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same two integer keys as _m_GetTownLv, returning the int from GetCamelChipMoney.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetCamelChipMoney(IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
            
            
                int _roleId = LuaAPI.xlua_tointeger(L, 2);
                int _townId = LuaAPI.xlua_tointeger(L, 3);
                
                {
                    
                    int gen_ret = gen_to_be_invoked.GetCamelChipMoney( _roleId, _townId );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The getters return 1 after the try block. The catch returns early on failure, so the
        /// count is reached only after a successful push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MyCTown(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MyCTown);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Static field getter, so no CWorld is read from the stack. The current value of
        /// CWorld.g_instance is pushed directly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_g_instance(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, CWorld.g_instance);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the CWorld from slot 1 and pushes its m_MyCamera field as one Lua value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_MyCamera(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_MyCamera);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the CWorld from slot 1 and pushes its g_MyPlayerData field as one Lua value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_g_MyPlayerData(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.g_MyPlayerData);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the CWorld from slot 1 and pushes its g_OtherPlayerData field as one Lua value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_g_OtherPlayerData(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.g_OtherPlayerData);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the CWorld from slot 1 and pushes its g_Timer field as one Lua value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_g_Timer(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.g_Timer);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The new value is in slot 1, because a static field has no instance in front of it. A
        /// value that is not a CWorld fails the cast and leaves g_instance unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_g_instance(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				CWorld.g_instance = (CWorld)translator.GetObject(L, 1, typeof(CWorld));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// The instance setters read the target from slot 1 and the new value from slot 2, and
        /// return 0 because assignment yields nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_MyCamera(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
				gen_to_be_invoked.m_MyCamera = (CCamera)translator.GetObject(L, 2, typeof(CCamera));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// A slot 2 value that is not a PlayerData throws in the cast before the assignment, so the
        /// field keeps its old value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_g_MyPlayerData(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
				gen_to_be_invoked.g_MyPlayerData = (PlayerData)translator.GetObject(L, 2, typeof(PlayerData));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same as _s_set_g_MyPlayerData, but assigns g_OtherPlayerData.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_g_OtherPlayerData(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
				gen_to_be_invoked.g_OtherPlayerData = (PlayerData)translator.GetObject(L, 2, typeof(PlayerData));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// A slot 2 value that is not a CTimer throws in the cast before the assignment, so g_Timer
        /// keeps its old value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_g_Timer(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CWorld gen_to_be_invoked = (CWorld)translator.FastGetCSObj(L, 1);
				gen_to_be_invoked.g_Timer = (CTimer)translator.GetObject(L, 2, typeof(CTimer));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
