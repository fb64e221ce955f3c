/*
 * Exposes CTimer to Lua scripts running under xLua. __Register fills the object metatable with
 * twelve instance methods, and fills the class table with a constructor plus a getter and setter
 * for the static g_Instance. Each instance callback reads its receiver from stack slot 1 and its
 * arguments from the slots after it. It converts them through LuaAPI or the ObjectTranslator found
 * for that state, calls the matching CTimer member, and pushes any result back. Every callback
 * wraps its work in try/catch, so a thrown .NET exception reaches the script as a Lua error
 * carrying the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and keeps no state of its own; the state they act on lives in
    /// the CTimer objects passed from Lua and in CTimer.g_Instance.
    /// </summary>
    public class CTimerWrap 
    {
		/// <summary>
		/// Constructor callback handed to BeginClassRegister. It accepts only a stack holding
		/// exactly one value, so a call with any more values falls through to the "invalid
		/// arguments" error at the end.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
				// The translator is looked up on each call from the state pointer, so object
				// handles stay tied to the Lua state that made the call.
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    if(LuaAPI.lua_gettop(L) == 1)
				{
					CTimer __cl_gen_ret = new CTimer();
					// Push hands the new object to Lua through the translator, and returning 1
					// tells Lua that one result sits on the stack.
					translator.Push(L, __cl_gen_ret);
				    
					return 1;
				}
				
			} catch(System.Exception __gen_e) {
				// luaL_error raises a Lua error in the calling script. Concatenating the exception
				// calls its ToString, so the message carries its type, message and stack trace.
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            // Reached only when the stack-size check above fails, for example when extra arguments
            // are passed to the constructor.
            return LuaAPI.luaL_error(L, "invalid arguments to CTimer constructor!");
        }
        
        /// <summary>
        /// Builds the Lua-side view of CTimer. The Begin/End pairs are used in matched order,
        /// object part first and class part second, each End closing what its Begin opened.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(CTimer);
			// The numbers after the translator are preallocation counts for metamethods, methods,
			// getters and setters; 12 matches the twelve METHOD_IDX registrations below.
			Utils.BeginObjectRegister(type, L, translator, 0, 12, 0, 0, -1);
			
			
            // METHOD_IDX entries become methods on instances, so Lua calls them as
            // timer:InitAll(), which puts the receiver in slot 1 where every callback below
            // expects it.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitAll", _m_InitAll);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Reload", _m_Reload);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetLeftTime", _m_GetLeftTime);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddUpdateFun", _m_AddUpdateFun);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddLateUpdateFun", _m_AddLateUpdateFun);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveUpdateFun", _m_RemoveUpdateFun);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveLateUpdateFun", _m_RemoveLateUpdateFun);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "DeleteAll", _m_DeleteAll);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetSerTime", _m_SetSerTime);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetSerLeftTime", _m_GetSerLeftTime);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetCurSerTime", _m_GetCurSerTime);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveAllListen", _m_RemoveAllListen);
			
			
			
			// All five optional indexer and base hooks are null, because this wrapper exposes
			// CTimer only through the methods registered above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the callback run when Lua calls the class table; the three
		    // numbers size the class table and its static getter and setter tables.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			
            
			// The getter and the matching setter below let scripts both read and replace the
			// shared static instance.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "g_Instance", _g_get_g_Instance);
            
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "g_Instance", _s_set_g_Instance);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
		
		
		/// <summary>
		/// Instance-method callbacks from here on share one shape: the receiver comes from slot 1,
		/// arguments come from slot 2 on, and the return value counts the results pushed.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitAll(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    // FastGetCSObj reads the object behind slot 1. A receiver of the wrong type makes
			    // the cast throw, and a null receiver makes the call throw; either way control
			    // lands in the catch below.
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
				    __cl_gen_to_be_invoked.InitAll(  );

				    

				    // Returning 0 tells Lua the call produced no results.
				    return 0;
			    }
            
		    } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Reload(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    // Same receiver lookup as InitAll; calling with a dot instead of a colon shifts
			    // the arguments and leaves slot 1 without the timer.
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
				    __cl_gen_to_be_invoked.Reload(  );

				    

				    return 0;
			    }
            
		    } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetLeftTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
				    
					// The float result is widened to a Lua number by lua_pushnumber, and returning
					// 1 exposes exactly that one value.
					float __cl_gen_ret = __cl_gen_to_be_invoked.GetLeftTime(  );
					LuaAPI.lua_pushnumber(L, __cl_gen_ret);
				    

				    
				    
				    
				    return 1;
			    }
            
		    } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		/// <summary>
		/// Overload matching done by hand: three guarded branches are tried in order, and the first
		/// whose checks all pass converts the slots and calls AddUpdateFun. If none pass, control
		/// reaches the "invalid arguments" error at the end.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddUpdateFun(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
            	
            	// lua_gettop counts every value on the stack, the receiver included, so a call
            	// with six arguments after the timer gives 7.
            	int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // The most complete form. Slots 2 to 4 must be numbers, slots 5 and 6 must convert
                // to the two callback delegates, and slot 7 must be a boolean. Slot 8 may be
                // absent or hold any value, and only slot 8 itself is checked, not the slots after
                // it.
                if(__gen_param_count >= 7&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4) && translator.Assignable<System.Action<float, object[]>>(L, 5) && translator.Assignable<System.Action<object[]>>(L, 6) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7) && (LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 8)))
                {
                    // xlua_tointeger turns the Lua number into an int. The two times are read as
                    // doubles and narrowed to float, so a value like 0.1 arrives as the nearest
                    // float rather than the exact double.
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    float _totalTime = (float)LuaAPI.lua_tonumber(L, 3);
                    float _intervalTime = (float)LuaAPI.lua_tonumber(L, 4);
                    // GetDelegate wraps each Lua function so CTimer can call it later from C#; the
                    // wrapped functions stay tied to this Lua state.
                    System.Action<float, object[]> _onUpdate = translator.GetDelegate<System.Action<float, object[]>>(L, 5);
                    System.Action<object[]> _onFinish = translator.GetDelegate<System.Action<object[]>>(L, 6);
                    // Slot 7 has passed the boolean type check, so this reads the script's true or
                    // false directly.
                    bool _loop = LuaAPI.lua_toboolean(L, 7);
                    // GetParams gathers slot 8 through the top of the stack into one array. For
                    // timer:AddUpdateFun(1, 5, 0.5, f, g, true, "a", 3) the top is 9 and _objects
                    // holds "a" and 3; a call that stops at the boolean gives an empty array.
                    object[] _objects = translator.GetParams<object>(L, 8);
                    
                    __cl_gen_to_be_invoked.AddUpdateFun( _type, _totalTime, _intervalTime, _onUpdate, _onFinish, _loop, _objects );
                    
                    
                    
                    return 0;
                }
                // Tried only when the first branch fails. It checks the same slots 2 to 7 without
                // the slot 8 test, and passes a fresh empty array in place of the trailing values.
                if(__gen_param_count >= 6&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4) && translator.Assignable<System.Action<float, object[]>>(L, 5) && translator.Assignable<System.Action<object[]>>(L, 6) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7))
                {
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    float _totalTime = (float)LuaAPI.lua_tonumber(L, 3);
                    float _intervalTime = (float)LuaAPI.lua_tonumber(L, 4);
                    System.Action<float, object[]> _onUpdate = translator.GetDelegate<System.Action<float, object[]>>(L, 5);
                    System.Action<object[]> _onFinish = translator.GetDelegate<System.Action<object[]>>(L, 6);
                    bool _loop = LuaAPI.lua_toboolean(L, 7);
                    
                    __cl_gen_to_be_invoked.AddUpdateFun( _type, _totalTime, _intervalTime, _onUpdate, _onFinish, _loop, new object[0] );
                    
                    
                    
                    return 0;
                }
                // Last form: its checks end at slot 6, and it passes false for the loop flag
                // together with an empty array.
                if(__gen_param_count >= 5&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4) && translator.Assignable<System.Action<float, object[]>>(L, 5) && translator.Assignable<System.Action<object[]>>(L, 6))
                {
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    float _totalTime = (float)LuaAPI.lua_tonumber(L, 3);
                    float _intervalTime = (float)LuaAPI.lua_tonumber(L, 4);
                    System.Action<float, object[]> _onUpdate = translator.GetDelegate<System.Action<float, object[]>>(L, 5);
                    System.Action<object[]> _onFinish = translator.GetDelegate<System.Action<object[]>>(L, 6);
                    
                    __cl_gen_to_be_invoked.AddUpdateFun( _type, _totalTime, _intervalTime, _onUpdate, _onFinish, false, new object[0] );
                    
                    
                    
                    return 0;
                }
            
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached when no branch's type checks pass, for example when a number sits where a
            // delegate is expected.
            return LuaAPI.luaL_error(L, "invalid arguments to CTimer.AddUpdateFun!");
        }
        
		/// <summary>
		/// Same three-branch matching as AddUpdateFun, slot for slot, but the call goes to
		/// AddLateUpdateFun. A change to one set of checks needs the same change in the other if
		/// both entry points are to accept the same calls.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddLateUpdateFun(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
            	
            	int __gen_param_count = LuaAPI.lua_gettop(L);
            
                if(__gen_param_count >= 7&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4) && translator.Assignable<System.Action<float, object[]>>(L, 5) && translator.Assignable<System.Action<object[]>>(L, 6) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7) && (LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 8)))
                {
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    float _totalTime = (float)LuaAPI.lua_tonumber(L, 3);
                    float _intervalTime = (float)LuaAPI.lua_tonumber(L, 4);
                    System.Action<float, object[]> _onUpdate = translator.GetDelegate<System.Action<float, object[]>>(L, 5);
                    System.Action<object[]> _onFinish = translator.GetDelegate<System.Action<object[]>>(L, 6);
                    bool _loop = LuaAPI.lua_toboolean(L, 7);
                    // Same gathering of slot 8 through the top of the stack as in AddUpdateFun.
                    object[] _objects = translator.GetParams<object>(L, 8);
                    
                    __cl_gen_to_be_invoked.AddLateUpdateFun( _type, _totalTime, _intervalTime, _onUpdate, _onFinish, _loop, _objects );
                    
                    
                    
                    return 0;
                }
                if(__gen_param_count >= 6&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4) && translator.Assignable<System.Action<float, object[]>>(L, 5) && translator.Assignable<System.Action<object[]>>(L, 6) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7))
                {
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    float _totalTime = (float)LuaAPI.lua_tonumber(L, 3);
                    float _intervalTime = (float)LuaAPI.lua_tonumber(L, 4);
                    System.Action<float, object[]> _onUpdate = translator.GetDelegate<System.Action<float, object[]>>(L, 5);
                    System.Action<object[]> _onFinish = translator.GetDelegate<System.Action<object[]>>(L, 6);
                    bool _loop = LuaAPI.lua_toboolean(L, 7);
                    
                    __cl_gen_to_be_invoked.AddLateUpdateFun( _type, _totalTime, _intervalTime, _onUpdate, _onFinish, _loop, new object[0] );
                    
                    
                    
                    return 0;
                }
                if(__gen_param_count >= 5&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4) && translator.Assignable<System.Action<float, object[]>>(L, 5) && translator.Assignable<System.Action<object[]>>(L, 6))
                {
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    float _totalTime = (float)LuaAPI.lua_tonumber(L, 3);
                    float _intervalTime = (float)LuaAPI.lua_tonumber(L, 4);
                    System.Action<float, object[]> _onUpdate = translator.GetDelegate<System.Action<float, object[]>>(L, 5);
                    System.Action<object[]> _onFinish = translator.GetDelegate<System.Action<object[]>>(L, 6);
                    
                    __cl_gen_to_be_invoked.AddLateUpdateFun( _type, _totalTime, _intervalTime, _onUpdate, _onFinish, false, new object[0] );
                    
                    
                    
                    return 0;
                }
            
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to CTimer.AddLateUpdateFun!");
        }
        
		/// <summary>
		/// Passes a single int key to RemoveUpdateFun; any values beyond slot 2 are ignored.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveUpdateFun(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
                    // Unlike AddUpdateFun, slot 2 is converted with no type check, so the key is
                    // whatever xlua_tointeger yields for that slot.
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    
                    __cl_gen_to_be_invoked.RemoveUpdateFun( _type );
                    
                    
                    
                    return 0;
                }
            
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveLateUpdateFun(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
                    // Same unchecked int read as RemoveUpdateFun, forwarded to
                    // RemoveLateUpdateFun.
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    
                    __cl_gen_to_be_invoked.RemoveLateUpdateFun( _type );
                    
                    
                    
                    return 0;
                }
            
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		/// <summary>
		/// Takes nothing but the receiver; any values after slot 1 are ignored, and no results are
		/// returned.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DeleteAll(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
				    __cl_gen_to_be_invoked.DeleteAll(  );

				    

				    return 0;
			    }
            
		    } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetSerTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
                    // SetSerTime takes an int, so slot 2 goes through xlua_tointeger without a
                    // type check before the call.
                    int curSerTime = LuaAPI.xlua_tointeger(L, 2);
                    
                    __cl_gen_to_be_invoked.SetSerTime( curSerTime );
                    
                    
                    
                    return 0;
                }
            
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSerLeftTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
				    
					// Pushes the float as one Lua number.
					float __cl_gen_ret = __cl_gen_to_be_invoked.GetSerLeftTime(  );
					LuaAPI.lua_pushnumber(L, __cl_gen_ret);
				    

				    
				    
				    
				    return 1;
			    }
            
		    } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetCurSerTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
				    
					// SetSerTime takes an int, while this method and GetSerLeftTime return floats,
					// so the value read back arrives as a Lua number converted from a float.
					float __cl_gen_ret = __cl_gen_to_be_invoked.GetCurSerTime(  );
					LuaAPI.lua_pushnumber(L, __cl_gen_ret);
				    

				    
				    
				    
				    return 1;
			    }
            
		    } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveAllListen(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    CTimer __cl_gen_to_be_invoked = (CTimer)translator.FastGetCSObj(L, 1);
            
            
			    
			    {
				    // A receiver-only call with no results, like DeleteAll.
				    __cl_gen_to_be_invoked.RemoveAllListen(  );

				    

				    return 0;
			    }
            
		    } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        
        
        /// <summary>
        /// Static getter: it reads no stack slots and pushes the current CTimer.g_Instance.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Instance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, CTimer.g_Instance);
			    
			} catch(System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            // This sits after the try, so reporting one result happens only when Push completed
            // without throwing.
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Instance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // GetObject converts slot 1 to a CTimer. The result replaces the shared static
			    // field, so later reads from C# or Lua see the new instance.
			    CTimer.g_Instance = (CTimer)translator.GetObject(L, 1, typeof(CTimer));
            
			} catch(System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            // Setters push nothing, hence 0.
            return 0;
        }
        
		
		
		
		
    }
}
