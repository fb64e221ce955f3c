/*
 * Exposes SGNetWork to Lua through xLua: __Register fills the per-instance metatable with fifteen
 * methods, eleven property getters and ten setters, then fills the class table with two static
 * functions, six constants and a constructor. Each callback follows the same path: it looks up the
 * ObjectTranslator for the Lua state L, reads the target object from stack slot 1 when it is an
 * instance member, converts the remaining slots to C# arguments, calls SGNetWork, pushes any
 * result and returns how many values it left on the Lua stack. The wrappers keep no state of their
 * own; everything Lua reads or writes lives on the SGNetWork object. Every callback catches C#
 * exceptions and turns them into Lua errors instead of letting them unwind through native Lua
 * frames.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class SGNetWorkWrap
    {
        /// <summary>
        /// Registration is two matched Begin/End sections that work on tables left on the Lua
        /// stack: first the instance metatable, then the class table. Interleaving them would
        /// attach entries to the wrong table.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // The callbacks are static and receive only the raw state pointer, so each one repeats
            // this lookup to reach the translator that owns the C#-object mapping for that state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(SGNetWork);
            // The counts 0, 15, 11 and 10 are the metamethod, method, getter and setter totals
            // used to size the tables. They equal the RegisterFunc calls that follow, so adding or
            // removing a registration means changing the matching number.
            Utils.BeginObjectRegister(type, L, translator, 0, 15, 11, 10, -1);
            // Each method name is the key Lua uses with colon syntax, for example
            // net:ConnectionNet(), which puts net in slot 1 where every instance wrapper expects
            // it.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetConnectLostDelegate", _m_SetConnectLostDelegate);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ConnecSucess", _m_ConnecSucess);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetIPAndPort", _m_SetIPAndPort);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ConnectionNet", _m_ConnectionNet);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReSendOldPack", _m_ReSendOldPack);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReSetReConnection", _m_ReSetReConnection);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendObject", _m_SendObject);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendData", _m_SendData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Reconnect", _m_Reconnect);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckConnect", _m_CheckConnect);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "getSocketFD", _m_getSocketFD);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsConnection", _m_IsConnection);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ExcuteReviPack", _m_ExcuteReviPack);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Closed", _m_Closed);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);

            // Getters and setters are keyed by field name and run when Lua reads or assigns
            // net.name. IsReConnection has a getter but no setter below, so Lua can only read it.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsReConnection", _g_get_IsReConnection);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_Reconnect", _g_get_m_Reconnect);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_OnConnect", _g_get_m_OnConnect);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_ConnectFail", _g_get_m_ConnectFail);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_ConnectLost", _g_get_m_ConnectLost);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_IPv4", _g_get_m_IPv4);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_IPv6", _g_get_m_IPv6);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MAX", _g_get_m_MAX);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "_isLoginServer", _g_get__isLoginServer);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SockErrorStr", _g_get_SockErrorStr);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "serverTime", _g_get_serverTime);

            // Setter keys mirror the getters minus IsReConnection. m_Reconnect here is the field,
            // a separate key from the Reconnect method above, so net.m_Reconnect and
            // net:Reconnect() reach different members.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_Reconnect", _s_set_m_Reconnect);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_OnConnect", _s_set_m_OnConnect);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_ConnectFail", _s_set_m_ConnectFail);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_ConnectLost", _s_set_m_ConnectLost);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_IPv4", _s_set_m_IPv4);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_IPv6", _s_set_m_IPv6);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MAX", _s_set_m_MAX);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "_isLoginServer", _s_set__isLoginServer);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SockErrorStr", _s_set_SockErrorStr);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "serverTime", _s_set_serverTime);

            // The null arguments install no custom indexer or assignment fallback for SGNetWork,
            // so Lua lookups rely on the keys registered above.
            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            // __CreateInstance is what runs when Lua calls the class table, as SGNetWork(). The 9
            // sizes the class table, and the two zeros mean there are no static getters or
            // setters.
            Utils.BeginClassRegister(type, L, __CreateInstance, 9, 0, 0);
            // Static entries take no instance in slot 1; Lua calls them with dot syntax, as
            // SGNetWork.Instance().
            Utils.RegisterFunc(L, Utils.CLS_IDX, "IsEmpty", _m_IsEmpty_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Instance", _m_Instance_xlua_st_);

            // Each constant is evaluated here and stored as a plain value in the class table. Lua
            // therefore sees what SGNetWork held at registration time rather than a live link to
            // the C# member.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SOCKET_ERROR", SGNetWork.SOCKET_ERROR);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "BYTE_LEN", SGNetWork.BYTE_LEN);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "INT_LEN16", SGNetWork.INT_LEN16);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "INT_LEN", SGNetWork.INT_LEN);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "RECVBYTEMAX", SGNetWork.RECVBYTEMAX);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SENDBYTEMAX", SGNetWork.SENDBYTEMAX);

            // Closes the class section opened by BeginClassRegister; the two calls must stay
            // paired.
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Constructor entry for Lua. Calling a table runs its __call metamethod with the table
        /// itself as the first argument, so a bare SGNetWork() leaves exactly one value on the
        /// stack. That is the only accepted shape; any extra argument falls through to the
        /// invalid-arguments error at the end.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {

                    SGNetWork gen_ret = new SGNetWork();
                    // Push wraps the new object as Lua userdata. Returning 1 tells Lua that one
                    // result, the instance, is on the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }

            }
            catch (System.Exception e)
            {
                // Concatenating the exception calls Exception.ToString, so the Lua error text
                // carries the exception type, message and stack trace after the prefix.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            // Reached only when the stack top is not one, for example SGNetWork(x), which leaves a
            // top of 2.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to SGNetWork constructor!");
        }

        /// <summary>
        /// Static query that reads nothing from the stack, so any values Lua passes are ignored.
        /// The bool result becomes a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsEmpty_xlua_st_(System.IntPtr L)
        {
            try
            {
                System.Boolean gen_ret = SGNetWork.IsEmpty();
                LuaDLL.Lua.lua_pushboolean(L, gen_ret);
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Static accessor that pushes whatever SGNetWork.Instance() returns as userdata. It checks
        /// no arguments, so extras are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Instance_xlua_st_(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);


                {
                    SGNetWork gen_ret = SGNetWork.Instance();
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Wraps the Lua function in slot 2 as a ConnectLostDelegate and hands it to SGNetWork, so
        /// C# can call back into Lua later. The same delegate type can also be assigned directly
        /// through the m_ConnectLost setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetConnectLostDelegate(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // With colon syntax slot 1 holds the receiver. If it is not an SGNetWork, the cast
                // or the call throws, and the catch reports it as a Lua error instead of crashing
                // the host.
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);

                SGNetWork.ConnectLostDelegate _call = translator.GetDelegate<SGNetWork.ConnectLostDelegate>(L, 2);

                gen_to_be_invoked.SetConnectLostDelegate(_call);


                // Returns 0 because the wrapped method is void, so the Lua call yields no values.
                // Every void wrapper below does the same.
                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ConnecSucess(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                // Takes no arguments beyond the receiver; anything after slot 1 is ignored.
                gen_to_be_invoked.ConnecSucess();



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetIPAndPort(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // lua_tostring accepts a string or a number, returning the number as text. Any
                // other value, such as nil or a table, arrives as null, because the type is not
                // checked first.
                string _ip = LuaDLL.Lua.lua_tostring(L, 2);
                // xlua_tointeger gives 0 for a non-numeric value, so net:SetIPAndPort(host, 8080)
                // passes 8080, while a missing port passes 0.
                int _port = LuaDLL.Lua.xlua_tointeger(L, 3);

                gen_to_be_invoked.SetIPAndPort(_ip, _port);



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ConnectionNet(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                {
                    // ConnectionNet's bool is pushed as a Lua boolean, and return 1 makes it the
                    // call's single result.
                    System.Boolean gen_ret = gen_to_be_invoked.ConnectionNet();
                    LuaDLL.Lua.lua_pushboolean(L, gen_ret);



                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReSendOldPack(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                // Forwards directly to ReSendOldPack; nothing is read after the receiver and
                // nothing is returned.
                gen_to_be_invoked.ReSendOldPack();



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReSetReConnection(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                // Forwards directly to ReSetReConnection with no arguments and no results.
                gen_to_be_invoked.ReSetReConnection();



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendObject(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Slot 2 is the message text, converted the same unchecked way as the address in
                // SetIPAndPort.
                string _msg = LuaDLL.Lua.lua_tostring(L, 2);
                // GetParams gathers every value from slot 3 up to the top of the stack into one
                // object array, so Lua can pass any number of data values. net:SendObject(m, 1,
                // "a") gives _datas of length 2, and net:SendObject(m) gives an empty array.
                object[] _datas = translator.GetParams<object>(L, 3);

                {
                    // The send result comes back to Lua as a boolean.
                    System.Boolean gen_ret = gen_to_be_invoked.SendObject(_msg, _datas);
                    LuaDLL.Lua.lua_pushboolean(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendData(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Converts slot 2 through the translator's conversion for SendStruct and casts the
                // result. A conversion or cast that throws is reported by the catch as a Lua
                // error.
                SGNetWork.SendStruct _data = (SGNetWork.SendStruct)translator.GetObject(L, 2, typeof(SGNetWork.SendStruct));

                // Unlike SendObject, nothing is pushed back, so a Lua caller gets no success flag
                // from this path.
                gen_to_be_invoked.SendData(_data);



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Reconnect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                {
                    // This is the Reconnect method; its bool result is pushed as a Lua boolean. It
                    // is distinct from the m_Reconnect delegate field.
                    System.Boolean gen_ret = gen_to_be_invoked.Reconnect();
                    LuaDLL.Lua.lua_pushboolean(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckConnect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                {
                    // CheckConnect's bool is returned to Lua as its single result.
                    System.Boolean gen_ret = gen_to_be_invoked.CheckConnect();
                    LuaDLL.Lua.lua_pushboolean(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_getSocketFD(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                {
                    System.IntPtr gen_ret = gen_to_be_invoked.getSocketFD();
                    // The IntPtr is pushed as light userdata. Lua sees an opaque pointer value it
                    // can compare or pass back to C#, not a number it can do arithmetic on.
                    LuaDLL.Lua.lua_pushlightuserdata(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsConnection(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                {
                    // IsConnection's bool is returned to Lua as its single result.
                    System.Boolean gen_ret = gen_to_be_invoked.IsConnection();
                    LuaDLL.Lua.lua_pushboolean(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ExcuteReviPack(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                // Runs ExcuteReviPack synchronously on the thread that made the Lua call. It takes
                // no arguments beyond the receiver and returns nothing.
                gen_to_be_invoked.ExcuteReviPack();



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Closed(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                // Forwards to Closed with no arguments and no results.
                gen_to_be_invoked.Closed();



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Release(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);



                // Forwards to Release with no arguments and no results.
                gen_to_be_invoked.Release();



                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsReConnection(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Getters receive the object in slot 1, whether Lua writes net.IsReConnection or
                // reaches the getter through the metatable.
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsReConnection);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // The return sits after the try, so it runs only when nothing was caught. It tells Lua
            // that one value was pushed.
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_Reconnect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Pushes whatever delegate m_Reconnect currently holds, whether it was set from C#
                // or through the m_Reconnect setter.
                translator.Push(L, gen_to_be_invoked.m_Reconnect);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_OnConnect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Pushes the m_OnConnect delegate as it is stored on the object.
                translator.Push(L, gen_to_be_invoked.m_OnConnect);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_ConnectFail(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Pushes the m_ConnectFail delegate; it has the same OnConnect type as
                // m_OnConnect.
                translator.Push(L, gen_to_be_invoked.m_ConnectFail);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_ConnectLost(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Pushes the current ConnectLostDelegate, which either SetConnectLostDelegate or
                // the m_ConnectLost setter may have assigned.
                translator.Push(L, gen_to_be_invoked.m_ConnectLost);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_IPv4(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // m_IPv4 is a string and reaches Lua as text.
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.m_IPv4);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_IPv6(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // m_IPv6 is a string and reaches Lua as text.
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.m_IPv6);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_MAX(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // m_MAX is read as a string, so Lua receives text here, not a number.
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.m_MAX);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get__isLoginServer(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Pushed with xlua_pushinteger, so Lua sees an integer rather than a boolean. The
                // setter reads it back with xlua_tointeger.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked._isLoginServer);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }


        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SockErrorStr(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // SockErrorStr is a string and is pushed as Lua text.
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.SockErrorStr);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_serverTime(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // serverTime is pushed as a Lua integer, and its setter reads an integer back.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.serverTime);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        /// <summary>
        /// Setters take the object in slot 1 and the new value in slot 2. They return 0 because an
        /// assignment yields nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_Reconnect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // The Lua value in slot 2 becomes an OnReConnect delegate stored on the object,
                // replacing whatever the field held before.
                gen_to_be_invoked.m_Reconnect = translator.GetDelegate<SGNetWork.OnReConnect>(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_OnConnect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Stores an OnConnect delegate built from the Lua value in slot 2, replacing the
                // previous m_OnConnect.
                gen_to_be_invoked.m_OnConnect = translator.GetDelegate<SGNetWork.OnConnect>(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_ConnectFail(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // m_ConnectFail uses the same OnConnect delegate type as m_OnConnect, so a Lua
                // function of the same shape fits either field.
                gen_to_be_invoked.m_ConnectFail = translator.GetDelegate<SGNetWork.OnConnect>(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_ConnectLost(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Assigns the same delegate type that SetConnectLostDelegate accepts, giving Lua
                // two routes to this callback.
                gen_to_be_invoked.m_ConnectLost = translator.GetDelegate<SGNetWork.ConnectLostDelegate>(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_IPv4(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // The conversion is unchecked: a value that is neither string nor number stores
                // null in m_IPv4.
                gen_to_be_invoked.m_IPv4 = LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_IPv6(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Stores slot 2 as text in m_IPv6, and a value that is neither string nor number
                // stores null.
                gen_to_be_invoked.m_IPv6 = LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_MAX(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // m_MAX takes text, so assigning a number from Lua stores its string form.
                gen_to_be_invoked.m_MAX = LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set__isLoginServer(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // xlua_tointeger stores 0 when slot 2 is not numeric.
                gen_to_be_invoked._isLoginServer = LuaDLL.Lua.xlua_tointeger(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SockErrorStr(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // Stores slot 2 as text in SockErrorStr, replacing the previous message, and a
                // value that is neither string nor number stores null.
                gen_to_be_invoked.SockErrorStr = LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_serverTime(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SGNetWork gen_to_be_invoked = (SGNetWork)translator.FastGetCSObj(L, 1);
                // serverTime takes an integer from slot 2, and a non-numeric value stores 0.
                gen_to_be_invoked.serverTime = LuaDLL.Lua.xlua_tointeger(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

    }
}
