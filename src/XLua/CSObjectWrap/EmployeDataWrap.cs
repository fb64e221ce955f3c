/*
 * Exposes the C# EmployeData type to Lua scripts through xLua. __Register builds an instance
 * metatable with one method and thirteen members that can be read and written, plus a class table
 * with a constructor and eight static state values that can be read and written. Each registered
 * function is a static lua_CSFunction: it finds the ObjectTranslator for the calling Lua state,
 * reads its arguments from the Lua stack, works on EmployeData and pushes any result back.
 * Instance functions expect the EmployeData userdata in stack slot 1, and an instance setter reads
 * its new value from slot 2; static setters read their value from slot 1. A C# exception thrown
 * inside any of them is caught and raised in Lua as an error that carries the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Only static glue. Lua reaches EmployeData through the functions that __Register installs,
    /// and no wrapper instance is involved.
    /// </summary>
    public class EmployeDataWrap
    {
        /// <summary>
        /// Empty. Nothing in this class reads instance state, so creating one has no effect.
        /// </summary>
        public EmployeDataWrap()
        {
        }
        
        /// <summary>
        /// Runs against one Lua state. It fills the metatable that EmployeData userdata will use,
        /// then the class table used for static access and for construction.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			// Translator for this particular Lua state. The Begin and End helpers use it to tie
			// the metatable to the type.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(EmployeData);
			// The counts 0, 1, 13, 13 give metamethods, methods, getters and setters, and they
			// match the registrations that follow. RegisterFunc writes into tables that this call
			// leaves on the Lua stack, so every instance registration must come after it and
			// before EndObjectRegister.
			Utils.BeginObjectRegister(type, L, translator, 0, 1, 13, 13, -1);
			
			
			
			// METHOD_IDX, GETTER_IDX and SETTER_IDX pick which of those stack tables receives each
			// function. A name that appears in both the getter and setter lists reads and writes
			// like a plain field from Lua, for example emp.nLevel and emp.nLevel = 5.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetColor", _m_GetColor);
			// The thirteen getters map one Lua name each to an _g_get_ function. The names are
			// used exactly as written, so a script must spell them the same way, including the g_
			// and n prefixes.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_GiveBackCD", _g_get_g_GiveBackCD);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "nId", _g_get_nId);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "sName", _g_get_sName);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "nLevel", _g_get_nLevel);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "nTech", _g_get_nTech);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "nAdmini", _g_get_nAdmini);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "nBusiness", _g_get_nBusiness);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "nSkill", _g_get_nSkill);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "nHole", _g_get_nHole);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "nState", _g_get_nState);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_GiveBackRecord", _g_get_g_GiveBackRecord);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_BelongPlayer", _g_get_g_BelongPlayer);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "g_Icon", _g_get_g_Icon);
			
			// Same thirteen names as the getters, each paired with its _s_set_ function. The two
			// lists are independent, so adding a name to one does not add it to the other.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_GiveBackCD", _s_set_g_GiveBackCD);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "nId", _s_set_nId);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "sName", _s_set_sName);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "nLevel", _s_set_nLevel);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "nTech", _s_set_nTech);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "nAdmini", _s_set_nAdmini);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "nBusiness", _s_set_nBusiness);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "nSkill", _s_set_nSkill);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "nHole", _s_set_nHole);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "nState", _s_set_nState);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_GiveBackRecord", _s_set_g_GiveBackRecord);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_BelongPlayer", _s_set_g_BelongPlayer);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "g_Icon", _s_set_g_Icon);
            
			
			// Closes the instance registration, which is why it must follow every instance
			// RegisterFunc above. The null arguments add no handlers beyond the names registered.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			// Passing __CreateInstance makes the class table callable. That is why the constructor
			// finds the class table in slot 1 and its real arguments from slot 2 on. The counts 8
			// and 8 match the static getters and setters registered below.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 8, 8);
			// CLS_GETTER_IDX entries are read from the class table itself, not from an instance,
			// so a script reads EMPLOYEE_STATE_WORK off the type without constructing anything.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "EMPLOYEE_STATE_FREE", _g_get_EMPLOYEE_STATE_FREE);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "EMPLOYEE_STATE_WORK", _g_get_EMPLOYEE_STATE_WORK);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "EMPLOYEE_STATE_FRIEND_WORK", _g_get_EMPLOYEE_STATE_FRIEND_WORK);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "EMPLOYEE_STATE_FRIEND_RENT", _g_get_EMPLOYEE_STATE_FRIEND_RENT);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "EMPLOYEE_STATE_GUILD_POOL", _g_get_EMPLOYEE_STATE_GUILD_POOL);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "EMPLOYEE_STATE_GUILD_RENT", _g_get_EMPLOYEE_STATE_GUILD_RENT);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "EMPLOYEE_STATE_GUILD_FREE", _g_get_EMPLOYEE_STATE_GUILD_FREE);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "EMPLOYEE_STATE_GUILD_WORK", _g_get_EMPLOYEE_STATE_GUILD_WORK);
            
			// These setters write EmployeData's static fields. Assigning one from Lua therefore
			// changes the value that every later reader in the process sees, in C# or in any Lua
			// state.
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "EMPLOYEE_STATE_FREE", _s_set_EMPLOYEE_STATE_FREE);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "EMPLOYEE_STATE_WORK", _s_set_EMPLOYEE_STATE_WORK);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "EMPLOYEE_STATE_FRIEND_WORK", _s_set_EMPLOYEE_STATE_FRIEND_WORK);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "EMPLOYEE_STATE_FRIEND_RENT", _s_set_EMPLOYEE_STATE_FRIEND_RENT);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "EMPLOYEE_STATE_GUILD_POOL", _s_set_EMPLOYEE_STATE_GUILD_POOL);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "EMPLOYEE_STATE_GUILD_RENT", _s_set_EMPLOYEE_STATE_GUILD_RENT);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "EMPLOYEE_STATE_GUILD_FREE", _s_set_EMPLOYEE_STATE_GUILD_FREE);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "EMPLOYEE_STATE_GUILD_WORK", _s_set_EMPLOYEE_STATE_GUILD_WORK);
            
			// Closes the class table. All class registrations must sit between BeginClassRegister
			// and this call.
			Utils.EndClassRegister(type, L, translator);
        }
        
		
		
		/// <summary>
		/// Constructor entry point. It dispatches on the exact stack height, from 8 to 13 slots,
		/// and in each branch checks every slot's Lua type before reading anything. Branches are
		/// tried from most arguments to fewest, but because each requires an exact gettop, at most
		/// one can match. A call that fits none, for example 13 slots with a number in slot 12,
		/// falls through to the invalid-arguments error.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
            // The try covers both the translator lookup and construction, so an exception thrown
            // inside the EmployeData constructor also reaches Lua as an error.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // Thirteen slots: the class table plus twelve values. Slots 2, 3, 6 to 11 and 13
                // must be numbers, and slots 4, 5 and 12 accept a string or nil. A number is
                // rejected where a string is expected, because lua_type reports LUA_TNUMBER for it
                // and not LUA_TSTRING.
                if(LuaAPI.lua_gettop(L) == 13 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_isnil(L, 5) || LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 12) || LuaAPI.lua_type(L, 12) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 13) == LuaTypes.LUA_TNUMBER)
                {
                    // Scripts must pass arguments in this constructor's order (id, level, name,
                    // icon, tech, ...), not in the order the getters are registered.
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _level = LuaAPI.xlua_tointeger(L, 3);
                    string _name = LuaAPI.lua_tostring(L, 4);
                    string _icon = LuaAPI.lua_tostring(L, 5);
                    int _tech = LuaAPI.xlua_tointeger(L, 6);
                    int _admini = LuaAPI.xlua_tointeger(L, 7);
                    int _business = LuaAPI.xlua_tointeger(L, 8);
                    int _state = LuaAPI.xlua_tointeger(L, 9);
                    int _skill = LuaAPI.xlua_tointeger(L, 10);
                    int _giveBackCD = LuaAPI.xlua_tointeger(L, 11);
                    string _belongPlayer = LuaAPI.lua_tostring(L, 12);
                    int _hole = LuaAPI.xlua_tointeger(L, 13);
                    
                    // Trace: the values (7, 3, "A", "i", 10, 20, 30, 1, 4, 60, "B", 2) after the
                    // class table give id 7, level 3, name "A", icon "i", tech 10, admin 20,
                    // business 30, state 1, skill 4, giveBackCD 60, owner "B" and 2 as the last
                    // argument.
                    EmployeData gen_ret = new EmployeData(_id, _level, _name, _icon, _tech, _admini, _business, _state, _skill, _giveBackCD, _belongPlayer, _hole);
                    // Push hands the new object to Lua as userdata. The getters, setters and
                    // GetColor later get it back from slot 1 through FastGetCSObj.
                    translator.Push(L, gen_ret);
                    // One result is left for Lua: the new object.
                    return 1;
                }
                // With 12 arguments the final parameter is fixed at 0. The owner's name is still
                // read from slot 12.
                if(LuaAPI.lua_gettop(L) == 12 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_isnil(L, 5) || LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 12) || LuaAPI.lua_type(L, 12) == LuaTypes.LUA_TSTRING))
                {
                    // Same reads as the thirteen-slot branch without slot 13. The trace above with
                    // the trailing 2 removed therefore builds the same object, except that the
                    // last constructor argument is 0.
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _level = LuaAPI.xlua_tointeger(L, 3);
                    string _name = LuaAPI.lua_tostring(L, 4);
                    string _icon = LuaAPI.lua_tostring(L, 5);
                    int _tech = LuaAPI.xlua_tointeger(L, 6);
                    int _admini = LuaAPI.xlua_tointeger(L, 7);
                    int _business = LuaAPI.xlua_tointeger(L, 8);
                    int _state = LuaAPI.xlua_tointeger(L, 9);
                    int _skill = LuaAPI.xlua_tointeger(L, 10);
                    int _giveBackCD = LuaAPI.xlua_tointeger(L, 11);
                    string _belongPlayer = LuaAPI.lua_tostring(L, 12);
                    
                    // Only the last constructor argument is a literal here. Every other value
                    // comes from the stack.
                    EmployeData gen_ret = new EmployeData(_id, _level, _name, _icon, _tech, _admini, _business, _state, _skill, _giveBackCD, _belongPlayer, 0);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // With 11 arguments the owner's name becomes string.Empty rather than null, and
                // the final parameter becomes 0.
                if(LuaAPI.lua_gettop(L) == 11 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_isnil(L, 5) || LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER)
                {
                    // Reads stop at slot 11, the giveBackCD value, and nothing is taken from
                    // beyond it.
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _level = LuaAPI.xlua_tointeger(L, 3);
                    string _name = LuaAPI.lua_tostring(L, 4);
                    string _icon = LuaAPI.lua_tostring(L, 5);
                    int _tech = LuaAPI.xlua_tointeger(L, 6);
                    int _admini = LuaAPI.xlua_tointeger(L, 7);
                    int _business = LuaAPI.xlua_tointeger(L, 8);
                    int _state = LuaAPI.xlua_tointeger(L, 9);
                    int _skill = LuaAPI.xlua_tointeger(L, 10);
                    int _giveBackCD = LuaAPI.xlua_tointeger(L, 11);
                    
                    // A nil owner's name passed explicitly in the 12- or 13-argument forms
                    // arrives as null, while omitting it gives string.Empty. Code that reads
                    // g_BelongPlayer may therefore see either value.
                    EmployeData gen_ret = new EmployeData(_id, _level, _name, _icon, _tech, _admini, _business, _state, _skill, _giveBackCD, string.Empty, 0);
                    // Pushed the same way as in every branch, so a script cannot tell from the
                    // returned object which argument count built it, except by reading its fields.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // With 10 arguments the loan countdown is set to 0, and the owner's name and final
                // parameter take the same defaults as the shorter calls.
                if(LuaAPI.lua_gettop(L) == 10 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_isnil(L, 5) || LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER)
                {
                    // Example: (7, 3, "A", "i", 10, 20, 30, 1, 4) after the class table fills 10
                    // slots. It builds an object with state 1, skill 4 and giveBackCD 0.
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _level = LuaAPI.xlua_tointeger(L, 3);
                    string _name = LuaAPI.lua_tostring(L, 4);
                    string _icon = LuaAPI.lua_tostring(L, 5);
                    int _tech = LuaAPI.xlua_tointeger(L, 6);
                    int _admini = LuaAPI.xlua_tointeger(L, 7);
                    int _business = LuaAPI.xlua_tointeger(L, 8);
                    int _state = LuaAPI.xlua_tointeger(L, 9);
                    int _skill = LuaAPI.xlua_tointeger(L, 10);
                    
                    // Three trailing arguments are fixed here: giveBackCD 0, owner string.Empty
                    // and a final 0.
                    EmployeData gen_ret = new EmployeData(_id, _level, _name, _icon, _tech, _admini, _business, _state, _skill, 0, string.Empty, 0);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // With 9 arguments nSkill is also left at 0.
                if(LuaAPI.lua_gettop(L) == 9 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_isnil(L, 5) || LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TNUMBER)
                {
                    // Slot 9 is the last one read and becomes the state argument. Everything after
                    // it uses the fixed values in the call below.
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _level = LuaAPI.xlua_tointeger(L, 3);
                    string _name = LuaAPI.lua_tostring(L, 4);
                    string _icon = LuaAPI.lua_tostring(L, 5);
                    int _tech = LuaAPI.xlua_tointeger(L, 6);
                    int _admini = LuaAPI.xlua_tointeger(L, 7);
                    int _business = LuaAPI.xlua_tointeger(L, 8);
                    int _state = LuaAPI.xlua_tointeger(L, 9);
                    
                    // Four literals follow the state: skill, giveBackCD, owner and the last
                    // argument.
                    EmployeData gen_ret = new EmployeData(_id, _level, _name, _icon, _tech, _admini, _business, _state, 0, 0, string.Empty, 0);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Eight is the fewest arguments accepted: class table, id, level, name, icon,
                // tech, admin and business. State, skill, loan countdown, owner's name and the
                // final parameter all take defaults. A script that omits the state gets 0,
                // whatever EMPLOYEE_STATE_FREE currently holds.
                if(LuaAPI.lua_gettop(L) == 8 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_isnil(L, 5) || LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TNUMBER)
                {
                    // Example: (7, 3, nil, "i", 10, 20, 30) after the class table matches here,
                    // because nil passes the name check. The object gets state, skill and
                    // giveBackCD of 0.
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _level = LuaAPI.xlua_tointeger(L, 3);
                    string _name = LuaAPI.lua_tostring(L, 4);
                    string _icon = LuaAPI.lua_tostring(L, 5);
                    int _tech = LuaAPI.xlua_tointeger(L, 6);
                    int _admini = LuaAPI.xlua_tointeger(L, 7);
                    int _business = LuaAPI.xlua_tointeger(L, 8);
                    
                    // The state argument is the literal 0 in this call, not a value read from the
                    // stack.
                    EmployeData gen_ret = new EmployeData(_id, _level, _name, _icon, _tech, _admini, _business, 0, 0, 0, string.Empty, 0);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(Exception gen_e) {
                // String concatenation calls the exception's ToString, so the Lua error text holds
                // the exception type, message and C# stack trace after the "c# exception:" prefix.
                // luaL_error raises the error in Lua, and returning its result follows the Lua C
                // API convention.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no branch matched both the stack height and the slot types. No
            // EmployeData has been created at this point.
            return LuaAPI.luaL_error(L, "invalid arguments to EmployeData constructor!");
        }
        
		
        
		/// <summary>
		/// Calls GetColor on the object in slot 1 and passes the resulting string array to Lua
		/// through the translator. Extra arguments on the stack are neither checked nor used.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetColor(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // If slot 1 holds something other than an EmployeData, the cast throws. If it
                // yields null, the call below throws. Either way the catch turns the failure into
                // a Lua error.
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
                
                
                
                    
                    {
                        
                            // GetColor takes no arguments, so the call is the same whatever else
                            // the script passed.
                            string[] gen_ret = gen_to_be_invoked.GetColor(  );
                            translator.Push(L, gen_ret);
                        
                        
                        
                        
                        // Exactly one value goes back to Lua: the array.
                        return 1;
                    }
                    
                
                
            } catch(Exception gen_e) {
                // Same error path as the constructor. The error message includes the C# stack
                // trace of any exception thrown inside GetColor.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Instance getters share one shape: resolve the object from slot 1, push one field, return
        /// 1. g_GiveBackCD is pushed as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_g_GiveBackCD(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.g_GiveBackCD);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // This return sits after the try, so it runs only when the push succeeded. On failure,
            // the function leaves through luaL_error instead.
            return 1;
        }
        
		
        /// <summary>
        /// Static getters need no translator and no instance. They push the current value of the
        /// static field, which may differ from its initial value once a script has used the
        /// matching setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EMPLOYEE_STATE_FREE(IntPtr L)
        {
            try {
            
                LuaAPI.xlua_pushinteger(L, EmployeData.EMPLOYEE_STATE_FREE);
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes EMPLOYEE_STATE_WORK as an integer, reading the field fresh on every access, so
        /// Lua never holds a stale cached copy through this getter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EMPLOYEE_STATE_WORK(IntPtr L)
        {
            try {
            
                LuaAPI.xlua_pushinteger(L, EmployeData.EMPLOYEE_STATE_WORK);
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes EMPLOYEE_STATE_FRIEND_WORK as an integer, the same way as the other static state
        /// getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EMPLOYEE_STATE_FRIEND_WORK(IntPtr L)
        {
            try {
            
                LuaAPI.xlua_pushinteger(L, EmployeData.EMPLOYEE_STATE_FRIEND_WORK);
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes EMPLOYEE_STATE_FRIEND_RENT. A script comparing an employee's nState against it
        /// uses whatever the static field holds at the moment of the read.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EMPLOYEE_STATE_FRIEND_RENT(IntPtr L)
        {
            try {
            
                LuaAPI.xlua_pushinteger(L, EmployeData.EMPLOYEE_STATE_FRIEND_RENT);
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes EMPLOYEE_STATE_GUILD_POOL as an integer. The only way to fail is an exception
        /// raised while reading it, which becomes a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EMPLOYEE_STATE_GUILD_POOL(IntPtr L)
        {
            try {
            
                LuaAPI.xlua_pushinteger(L, EmployeData.EMPLOYEE_STATE_GUILD_POOL);
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes EMPLOYEE_STATE_GUILD_RENT. It follows the same pattern as the static getters
        /// above.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EMPLOYEE_STATE_GUILD_RENT(IntPtr L)
        {
            try {
            
                LuaAPI.xlua_pushinteger(L, EmployeData.EMPLOYEE_STATE_GUILD_RENT);
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes EMPLOYEE_STATE_GUILD_FREE, a field separate from EMPLOYEE_STATE_FREE. Each of the
        /// two has its own getter and setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EMPLOYEE_STATE_GUILD_FREE(IntPtr L)
        {
            try {
            
                LuaAPI.xlua_pushinteger(L, EmployeData.EMPLOYEE_STATE_GUILD_FREE);
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes EMPLOYEE_STATE_GUILD_WORK. This is the last of the eight static getters
        /// registered under CLS_GETTER_IDX.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EMPLOYEE_STATE_GUILD_WORK(IntPtr L)
        {
            try {
            
                LuaAPI.xlua_pushinteger(L, EmployeData.EMPLOYEE_STATE_GUILD_WORK);
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes nId as an integer, taken from the object resolved from slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nId(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.nId);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes sName with lua_pushstring, so Lua receives its own string value and not a
        /// reference to the C# field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_sName(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.sName);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes nLevel, the value the constructor took from slot 3, or a later value written
        /// through the setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nLevel(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.nLevel);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes nTech, which the constructor takes from slot 6 in every branch.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nTech(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.nTech);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes nAdmini, taken from slot 7 at construction.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nAdmini(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.nAdmini);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes nBusiness, slot 8 at construction. It is the last value every constructor branch
        /// reads.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nBusiness(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.nBusiness);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes nSkill. This is 0 for objects built with 8 or 9 slots, unless a script has set it
        /// since.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nSkill(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.nSkill);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes nHole. Only the thirteen-slot constructor sets it from the stack; every shorter
        /// branch passes 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nHole(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.nHole);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes nState. Scripts can compare it with the EMPLOYEE_STATE_ values read through the
        /// class-table getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nState(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.nState);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushed with lua_pushnumber rather than as an integer, so Lua sees a floating-point
        /// value. The setter below describes how much precision survives.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_g_GiveBackRecord(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.lua_pushnumber(L, gen_to_be_invoked.g_GiveBackRecord);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes g_BelongPlayer as a string, the same way as sName and g_Icon.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_g_BelongPlayer(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.g_BelongPlayer);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes g_Icon, which comes from slot 5 at construction in every branch.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_g_Icon(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
            
			
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.g_Icon);
			
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Instance setters take the object from slot 1 and the new value from slot 2, and return
        /// no results to Lua. Unlike the constructor, they convert the value without first checking
        /// its Lua type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_g_GiveBackCD(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.g_GiveBackCD = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Static setters have no instance, so the new value is read from slot 1. The write is
        /// process-wide and affects every later read of EMPLOYEE_STATE_FREE.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EMPLOYEE_STATE_FREE(IntPtr L)
        {
            try {
                
			    EmployeData.EMPLOYEE_STATE_FREE = LuaAPI.xlua_tointeger(L, 1);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Overwrites EMPLOYEE_STATE_WORK for the whole process, the same way as the setter above.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EMPLOYEE_STATE_WORK(IntPtr L)
        {
            try {
                
			    EmployeData.EMPLOYEE_STATE_WORK = LuaAPI.xlua_tointeger(L, 1);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Overwrites EMPLOYEE_STATE_FRIEND_WORK. Objects whose nState held the old value keep that
        /// number, since only the static field changes.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EMPLOYEE_STATE_FRIEND_WORK(IntPtr L)
        {
            try {
                
			    EmployeData.EMPLOYEE_STATE_FRIEND_WORK = LuaAPI.xlua_tointeger(L, 1);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Overwrites EMPLOYEE_STATE_FRIEND_RENT with the integer read from slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EMPLOYEE_STATE_FRIEND_RENT(IntPtr L)
        {
            try {
                
			    EmployeData.EMPLOYEE_STATE_FRIEND_RENT = LuaAPI.xlua_tointeger(L, 1);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Overwrites EMPLOYEE_STATE_GUILD_POOL. No check keeps the eight state values distinct
        /// from one another.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EMPLOYEE_STATE_GUILD_POOL(IntPtr L)
        {
            try {
                
			    EmployeData.EMPLOYEE_STATE_GUILD_POOL = LuaAPI.xlua_tointeger(L, 1);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Overwrites EMPLOYEE_STATE_GUILD_RENT with the integer read from slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EMPLOYEE_STATE_GUILD_RENT(IntPtr L)
        {
            try {
                
			    EmployeData.EMPLOYEE_STATE_GUILD_RENT = LuaAPI.xlua_tointeger(L, 1);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Overwrites EMPLOYEE_STATE_GUILD_FREE, independently of EMPLOYEE_STATE_FREE.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EMPLOYEE_STATE_GUILD_FREE(IntPtr L)
        {
            try {
                
			    EmployeData.EMPLOYEE_STATE_GUILD_FREE = LuaAPI.xlua_tointeger(L, 1);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Overwrites EMPLOYEE_STATE_GUILD_WORK. This is the last of the eight static setters
        /// registered under CLS_SETTER_IDX.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EMPLOYEE_STATE_GUILD_WORK(IntPtr L)
        {
            try {
                
			    EmployeData.EMPLOYEE_STATE_GUILD_WORK = LuaAPI.xlua_tointeger(L, 1);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes nId directly on the object from slot 1. Slot 2 is converted to an integer without
        /// the LUA_TNUMBER check the constructor performs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nId(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.nId = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Reads slot 2 with lua_tostring, without the string-or-nil check the constructor
        /// performs, and assigns the result to sName.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_sName(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.sName = LuaAPI.lua_tostring(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes nLevel from slot 2 as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nLevel(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.nLevel = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes nTech from slot 2 as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nTech(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.nTech = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes nAdmini from slot 2 as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nAdmini(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.nAdmini = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes nBusiness from slot 2 as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nBusiness(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.nBusiness = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes nSkill. This is the only way from Lua to give a skill value to an object built
        /// with 8 or 9 slots.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nSkill(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.nSkill = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes nHole. This is the only way from Lua to change the 0 that every constructor
        /// branch except the thirteen-slot one stores.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nHole(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.nHole = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes nState with whatever integer arrives. Nothing here compares it against the
        /// EMPLOYEE_STATE_ values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nState(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.nState = LuaAPI.xlua_tointeger(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// The (float) cast narrows the Lua number. Assigning 0.1 stores about 0.100000001, and the
        /// getter then returns 0.10000000149011612 instead of 0.1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_g_GiveBackRecord(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.g_GiveBackRecord = (float)LuaAPI.lua_tonumber(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes g_BelongPlayer from slot 2 through lua_tostring, without the type check the
        /// constructor applies to slot 12.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_g_BelongPlayer(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.g_BelongPlayer = LuaAPI.lua_tostring(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes g_Icon from slot 2 through lua_tostring. This is the last setter registered under
        /// SETTER_IDX.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_g_Icon(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EmployeData gen_to_be_invoked = (EmployeData)translator.FastGetCSObj(L, 1);
                
			
                    gen_to_be_invoked.g_Icon = LuaAPI.lua_tostring(L, 2);
			
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
    }
}
