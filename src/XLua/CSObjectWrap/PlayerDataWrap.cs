/*
 * Exposes the C# PlayerData type to Lua through xLua. __Register fills the instance metatable with
 * three methods, twenty-one readable members and twenty-one writable members, and sets
 * __CreateInstance as the constructor on the class table. Every callback receives only the raw Lua
 * state, so each one looks up the ObjectTranslator for that state. It then takes the PlayerData
 * instance from stack slot 1 and does one of three things: calls a method, pushes a member value,
 * or stores the value from slot 2. Getters and the constructor report one result, while setters
 * and the void methods report none. A C# exception is caught and reported to Lua as an error that
 * carries the exception text.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static glue code. The player's values live on the PlayerData object that Lua
    /// holds, not in this class, so the parameterless constructor has nothing to set up.
    /// </summary>
    public class PlayerDataWrap
    {
		public PlayerDataWrap()
		{
		}
		
		/// <summary>
		/// Must run against a Lua state before Lua code can index PlayerData members or call the
		/// class table. The instance tables are opened, filled and closed in that order, and only
		/// after that is the class table registered.
		/// </summary>
		public static void __Register(System.IntPtr L)
		{
			// Maps this Lua state pointer to the translator that owns its object references. Each
			// callback below repeats this lookup because it is static and gets nothing but the
			// state.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(PlayerData);
			// The 3, 21 and 21 passed here match the method, getter and setter registrations that
			// follow. Keep them in step whenever a member is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 21, 21, -1);
			
			// METHOD_IDX entries are called with colon syntax, such as p:Release(). The receiver p
			// arrives in stack slot 1 and the arguments start at slot 2.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitSceneIdLst", _m_InitSceneIdLst);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateAttr", _m_UpdateAttr);
			// GETTER_IDX entries answer reads such as p.g_Lv. The Lua-side key is the C# member
			// name exactly as written, including its mixed casing (g_guildId next to
			// g_GuildDevote).
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_PlayerID", _g_get_g_PlayerID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Name", _g_get_g_Name);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Lv", _g_get_g_Lv);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_VipExp", _g_get_g_VipExp);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Dollar", _g_get_g_Dollar);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Gold", _g_get_g_Gold);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Oil", _g_get_g_Oil);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_SceneIdLst", _g_get_g_SceneIdLst);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Head", _g_get_g_Head);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Vip", _g_get_g_Vip);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_RentEmployeeCount", _g_get_g_RentEmployeeCount);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_RentEmployeeCD", _g_get_g_RentEmployeeCD);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_GiveFriend", _g_get_g_GiveFriend);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_DrawGiveFriend", _g_get_g_DrawGiveFriend);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Hint", _g_get_g_Hint);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_guildId", _g_get_g_guildId);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_guildJob", _g_get_g_guildJob);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_GuildDevote", _g_get_g_GuildDevote);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_guidNewPlayId", _g_get_g_guidNewPlayId);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_FriendCoin", _g_get_g_FriendCoin);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_WinState", _g_get_g_WinState);
			// SETTER_IDX entries answer assignments such as p.g_Name = x. Every name here also
			// appears among the getters, so all twenty-one members can be both read and written
			// from Lua.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_PlayerID", _s_set_g_PlayerID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Name", _s_set_g_Name);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Lv", _s_set_g_Lv);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_VipExp", _s_set_g_VipExp);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Dollar", _s_set_g_Dollar);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Gold", _s_set_g_Gold);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Oil", _s_set_g_Oil);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_SceneIdLst", _s_set_g_SceneIdLst);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Head", _s_set_g_Head);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Vip", _s_set_g_Vip);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_RentEmployeeCount", _s_set_g_RentEmployeeCount);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_RentEmployeeCD", _s_set_g_RentEmployeeCD);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_GiveFriend", _s_set_g_GiveFriend);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_DrawGiveFriend", _s_set_g_DrawGiveFriend);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Hint", _s_set_g_Hint);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_guildId", _s_set_g_guildId);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_guildJob", _s_set_g_guildJob);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_GuildDevote", _s_set_g_GuildDevote);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_guidNewPlayId", _s_set_g_guidNewPlayId);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_FriendCoin", _s_set_g_FriendCoin);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_WinState", _s_set_g_WinState);
			
			// Closes the instance registration. The null arguments mean that none of the remaining
			// hooks this call accepts are supplied.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// Sets up the class table that Lua reaches as PlayerData, with __CreateInstance as the
			// function that runs when that table is called, for example PlayerData(...).
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			// Finishes the class table and ties it to the same translator used for the instance
			// side.
			Utils.EndClassRegister(type, L, translator);
		}
		
        /// <summary>
        /// Lets this static method be handed to the native Lua library as a callback on
        /// ahead-of-time compiled Mono/IL2CPP targets. The same attribute appears on every callback
        /// below.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Slot 1 holds the class table itself, so a top of 20 means 19 real arguments.
                // String slots accept nil as well as a string. Long slots accept a plain number or
                // an int64 value. Int slots accept only a number. The long overload is checked
                // first, and only a call that passes every slot check takes it.
                if(LuaDLL.Lua.lua_gettop(L) == 20 && LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_isnil(L, 3) || LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TSTRING) && LuaDLL.Lua.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 5) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_type(L, 6) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 6)) && (LuaDLL.Lua.lua_isnil(L, 7) || LuaDLL.Lua.lua_type(L, 7) == LuaTypes.LUA_TSTRING) && (LuaDLL.Lua.lua_type(L, 8) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 8)) && (LuaDLL.Lua.lua_type(L, 9) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 9)) && (LuaDLL.Lua.lua_type(L, 10) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 10)) && LuaDLL.Lua.lua_type(L, 11) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 12) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 13) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 14) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 15) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 16) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 17) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_type(L, 18) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 18)) && LuaDLL.Lua.lua_type(L, 19) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_type(L, 20) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 20)))
                {
                    // The arguments go in order from slot 2 to slot 20. Int parameters are read
                    // with xlua_tointeger and long parameters with lua_toint64, matching the
                    // checks above: slots 6, 8, 9, 10, 18 and 20 are longs.
                    int _playerId = LuaDLL.Lua.xlua_tointeger(L, 2);
                    string _name = LuaDLL.Lua.lua_tostring(L, 3);
                    int _lv = LuaDLL.Lua.xlua_tointeger(L, 4);
                    int _vip = LuaDLL.Lua.xlua_tointeger(L, 5);
                    long _vipExp = LuaDLL.Lua.lua_toint64(L, 6);
                    string _head = LuaDLL.Lua.lua_tostring(L, 7);
                    long _gold = LuaDLL.Lua.lua_toint64(L, 8);
                    long _dollar = LuaDLL.Lua.lua_toint64(L, 9);
                    long _oil = LuaDLL.Lua.lua_toint64(L, 10);
                    int _rentEmployeeCount = LuaDLL.Lua.xlua_tointeger(L, 11);
                    int _rentEmployeeCD = LuaDLL.Lua.xlua_tointeger(L, 12);
                    int _giveFriend = LuaDLL.Lua.xlua_tointeger(L, 13);
                    int _drawGiveFriend = LuaDLL.Lua.xlua_tointeger(L, 14);
                    int _hint = LuaDLL.Lua.xlua_tointeger(L, 15);
                    int _guildId = LuaDLL.Lua.xlua_tointeger(L, 16);
                    int _guildJob = LuaDLL.Lua.xlua_tointeger(L, 17);
                    long _guildDevote = LuaDLL.Lua.lua_toint64(L, 18);
                    int _guideId = LuaDLL.Lua.xlua_tointeger(L, 19);
                    long _friendCoin = LuaDLL.Lua.lua_toint64(L, 20);
                    
                    // Slots 2 to 20 map in order onto the constructor's parameters.
                    PlayerData gen_ret = new PlayerData(_playerId, _name, _lv, _vip, _vipExp, _head, _gold, _dollar, _oil, _rentEmployeeCount, _rentEmployeeCD, _giveFriend, _drawGiveFriend, _hint, _guildId, _guildJob, _guildDevote, _guideId, _friendCoin);
                    // Wraps the new object for Lua on the stack. Returning 1 tells Lua that the
                    // call produced one value: the new PlayerData.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Short overload with 5 arguments and a top of 6. For example, PlayerData(1001,
                // "p1", 5, 2, nil) passes every check: slot 6 is nil, so _head is read from a nil
                // slot while the other four values come through as numbers and a string.
                if(LuaDLL.Lua.lua_gettop(L) == 6 && LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_isnil(L, 3) || LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TSTRING) && LuaDLL.Lua.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 5) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_isnil(L, 6) || LuaDLL.Lua.lua_type(L, 6) == LuaTypes.LUA_TSTRING))
                {
                    // The player id, level and vip slots come through xlua_tointeger. The name and
                    // head slots may be nil because the checks above allow it.
                    int _playerId = LuaDLL.Lua.xlua_tointeger(L, 2);
                    string _name = LuaDLL.Lua.lua_tostring(L, 3);
                    int _lv = LuaDLL.Lua.xlua_tointeger(L, 4);
                    int _vip = LuaDLL.Lua.xlua_tointeger(L, 5);
                    string _head = LuaDLL.Lua.lua_tostring(L, 6);
                    
                    // Calls the five-argument constructor, so members not passed here keep
                    // whatever that constructor assigns them.
                    PlayerData gen_ret = new PlayerData(_playerId, _name, _lv, _vip, _head);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                // Turns any exception thrown while reading arguments or constructing the object
                // into a Lua error. The message is the exception's full text after the "c#
                // exception:" prefix.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when neither argument-count-and-type pattern matches. For example,
            // PlayerData(1001) has a top of 2, and a call that passes a string where a number is
            // expected fails the type checks. The Lua caller gets this fixed message.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to PlayerData constructor!");
            
        }
        
		
		/// <summary>
		/// Forwards a Lua call p:InitSceneIdLst(list) to the C# method. The receiver in slot 1 is
		/// taken with FastGetCSObj and cast to PlayerData.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitSceneIdLst(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                
                {
                    // Asks the translator to convert slot 2 to a List<SceneNetData>. No Lua-side
                    // type check is made first, so a value the translator converts to some other
                    // type makes the cast throw, and the catch below reports it to Lua.
                    System.Collections.Generic.List<SceneNetData> data = (System.Collections.Generic.List<SceneNetData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<SceneNetData>));
                    
                    // This method takes a List, while the g_SceneIdLst member is read and written
                    // as a SceneNetData array. The two forms are not interchangeable on the Lua
                    // side.
                    gen_to_be_invoked.InitSceneIdLst( data );
                    
                    // The C# method returns nothing, so no Lua results are reported.
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards p:Release() with no arguments. Anything the caller passes after the receiver is
        /// never read.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Release(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                
                // What Release changes on the object is up to PlayerData. This wrapper only
                // invokes it and reports zero results.
                gen_to_be_invoked.Release(  );
                
                return 0;
                
            }
            catch(System.Exception gen_e) 
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards p:UpdateAttr(type, fieldName, newValue). Unlike the constructor, this wrapper
        /// makes no argument-count or type checks and reads the three slots by position.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_UpdateAttr(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                
                {
                    // Both string arguments are read with lua_tostring from slots 2 and 3. A
                    // number passed here is read through that call without any prior string check.
                    string type = LuaDLL.Lua.lua_tostring(L, 2);
                    string fieldName = LuaDLL.Lua.lua_tostring(L, 3);
                    // The new value is always read as a 64-bit integer, whichever member the two
                    // strings name. For example, p:UpdateAttr("t", "f", 500) passes 500 as a long.
                    long newValue = LuaDLL.Lua.lua_toint64(L, 4);
                    
                    gen_to_be_invoked.UpdateAttr( type, fieldName, newValue );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// All the getters share this shape: find the translator, fetch the receiver from slot 1,
        /// push one value, and return 1. g_PlayerID is pushed directly as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_PlayerID(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // Pushing directly as an integer skips the general translator path used by most of
                // the other getters.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.g_PlayerID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Name(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // The name is pushed as a Lua string. It pairs with the setter that reads slot 2
                // with lua_tostring.
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.g_Name);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Lv(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // The setter stores an IntDelegate into g_Lv, so reading it goes through the
                // general Push and hands Lua that object rather than a plain number.
                translator.Push(L, gen_to_be_invoked.g_Lv);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_VipExp(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_VipExp is assigned a LongDelegate by its setter, so the translator's Push
                // decides how that object reaches Lua.
                translator.Push(L, gen_to_be_invoked.g_VipExp);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Dollar(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Dollar is pushed the same way as g_VipExp. Its setter also stores a
                // LongDelegate.
                translator.Push(L, gen_to_be_invoked.g_Dollar);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Gold(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Gold follows the same LongDelegate pattern as g_Dollar and g_VipExp.
                translator.Push(L, gen_to_be_invoked.g_Gold);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Oil(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Oil likewise holds what its LongDelegate setter assigned, and Push passes it
                // to Lua.
                translator.Push(L, gen_to_be_invoked.g_Oil);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_SceneIdLst(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // Pushes the SceneNetData array that the matching setter assigns. This is separate
                // from the List that InitSceneIdLst takes.
                translator.Push(L, gen_to_be_invoked.g_SceneIdLst);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Head(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Head is set through a StringDelegate rather than a plain string, so Lua
                // receives that object from Push.
                translator.Push(L, gen_to_be_invoked.g_Head);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Vip(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Vip is handled like g_Lv: its setter stores an IntDelegate, and this getter
                // returns it through Push.
                translator.Push(L, gen_to_be_invoked.g_Vip);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_RentEmployeeCount(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_RentEmployeeCount goes through Push because its setter assigns an IntDelegate.
                translator.Push(L, gen_to_be_invoked.g_RentEmployeeCount);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_RentEmployeeCD(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_RentEmployeeCD follows the same IntDelegate pattern as g_RentEmployeeCount.
                translator.Push(L, gen_to_be_invoked.g_RentEmployeeCD);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_GiveFriend(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // One of the few members pushed directly as an integer. Its setter reads slot 2
                // with xlua_tointeger, so the value stays a plain number on both sides.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.g_GiveFriend);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_DrawGiveFriend(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // Same direct-integer path as g_GiveFriend. Lua reads and writes g_DrawGiveFriend
                // as a plain number.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.g_DrawGiveFriend);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_Hint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Hint is returned through Push. Its setter assigns an IntDelegate.
                translator.Push(L, gen_to_be_invoked.g_Hint);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_guildId(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_guildId uses the general Push path, matching its IntDelegate setter.
                translator.Push(L, gen_to_be_invoked.g_guildId);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_guildJob(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_guildJob uses the general Push path, matching its IntDelegate setter.
                translator.Push(L, gen_to_be_invoked.g_guildJob);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_GuildDevote(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_GuildDevote pairs with a LongDelegate setter and is returned through Push.
                translator.Push(L, gen_to_be_invoked.g_GuildDevote);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_guidNewPlayId(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // The member name is g_guidNewPlayId, and Lua code must use that spelling. The
                // constructor's matching parameter is read from slot 19.
                translator.Push(L, gen_to_be_invoked.g_guidNewPlayId);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_FriendCoin(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_FriendCoin pairs with a LongDelegate setter. The constructor reads its
                // starting value from slot 20 as a long.
                translator.Push(L, gen_to_be_invoked.g_FriendCoin);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_g_WinState(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_WinState has no constructor parameter in either overload. Lua can still read
                // it here and assign it through its IntDelegate setter.
                translator.Push(L, gen_to_be_invoked.g_WinState);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        
        /// <summary>
        /// All the setters share this shape: the receiver comes from slot 1, the new value from
        /// slot 2, and zero results are returned. g_PlayerID reads slot 2 as an integer without a
        /// type check.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_PlayerID(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // No Lua type check runs before the read, so whatever xlua_tointeger makes of slot
                // 2 is stored as the player id.
                gen_to_be_invoked.g_PlayerID = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Name(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // Stores the string from slot 2. A nil assignment reaches lua_tostring with no
                // check first.
                gen_to_be_invoked.g_Name = LuaDLL.Lua.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Lv(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // The translator converts slot 2 into an IntDelegate. If the converted object is
                // another type, the cast throws and the catch reports it to Lua.
                gen_to_be_invoked.g_Lv = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_VipExp(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_VipExp receives a LongDelegate converted from slot 2. The getter above returns
                // that same kind of object.
                gen_to_be_invoked.g_VipExp = (LongDelegate)translator.GetObject(L, 2, typeof(LongDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Dollar(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Dollar is assigned through the LongDelegate conversion, the same as g_VipExp.
                gen_to_be_invoked.g_Dollar = (LongDelegate)translator.GetObject(L, 2, typeof(LongDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Gold(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Gold is assigned through the LongDelegate conversion. The constructor's gold
                // value comes from slot 8 instead.
                gen_to_be_invoked.g_Gold = (LongDelegate)translator.GetObject(L, 2, typeof(LongDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Oil(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Oil is assigned through the LongDelegate conversion. The constructor's oil
                // value comes from slot 10.
                gen_to_be_invoked.g_Oil = (LongDelegate)translator.GetObject(L, 2, typeof(LongDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_SceneIdLst(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // Replaces the whole SceneNetData array with whatever the translator builds from
                // slot 2. It does not go through InitSceneIdLst.
                gen_to_be_invoked.g_SceneIdLst = (SceneNetData[])translator.GetObject(L, 2, typeof(SceneNetData[]));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Head(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Head takes a StringDelegate converted from slot 2, while the constructors take
                // the head as a plain string.
                gen_to_be_invoked.g_Head = (StringDelegate)translator.GetObject(L, 2, typeof(StringDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Vip(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Vip takes an IntDelegate from slot 2, the same as g_Lv.
                gen_to_be_invoked.g_Vip = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_RentEmployeeCount(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_RentEmployeeCount takes an IntDelegate from slot 2. The constructor's starting
                // value for it is read from slot 11.
                gen_to_be_invoked.g_RentEmployeeCount = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_RentEmployeeCD(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_RentEmployeeCD takes an IntDelegate from slot 2. The constructor reads its
                // starting value from slot 12.
                gen_to_be_invoked.g_RentEmployeeCD = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_GiveFriend(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // Plain integer write with no type check, matching the direct-integer getter for
                // g_GiveFriend.
                gen_to_be_invoked.g_GiveFriend = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_DrawGiveFriend(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // Plain integer write with no type check, matching the direct-integer getter for
                // g_DrawGiveFriend.
                gen_to_be_invoked.g_DrawGiveFriend = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_Hint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_Hint takes an IntDelegate converted from slot 2. A failed cast becomes a Lua
                // error through the catch.
                gen_to_be_invoked.g_Hint = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_guildId(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_guildId takes an IntDelegate from slot 2. The constructor reads the guild id
                // from slot 16.
                gen_to_be_invoked.g_guildId = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_guildJob(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_guildJob takes an IntDelegate from slot 2. The constructor reads the guild job
                // from slot 17.
                gen_to_be_invoked.g_guildJob = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_GuildDevote(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_GuildDevote takes a LongDelegate from slot 2. The constructor reads its
                // starting value from slot 18 as a long.
                gen_to_be_invoked.g_GuildDevote = (LongDelegate)translator.GetObject(L, 2, typeof(LongDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_guidNewPlayId(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_guidNewPlayId takes an IntDelegate from slot 2 under the same spelling the
                // getter uses.
                gen_to_be_invoked.g_guidNewPlayId = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_FriendCoin(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_FriendCoin takes a LongDelegate from slot 2, pairing with the Push-based
                // getter above.
                gen_to_be_invoked.g_FriendCoin = (LongDelegate)translator.GetObject(L, 2, typeof(LongDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_g_WinState(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PlayerData gen_to_be_invoked = (PlayerData)translator.FastGetCSObj(L, 1);
                // g_WinState takes an IntDelegate from slot 2. This is the last of the twenty-one
                // setters counted in the registration call.
                gen_to_be_invoked.g_WinState = (IntDelegate)translator.GetObject(L, 2, typeof(IntDelegate));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
            
        }
    }
}
