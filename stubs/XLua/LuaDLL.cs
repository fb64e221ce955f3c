// Stands in for xLua's LuaDLL: the C API entry points the generated wrappers call, mapped onto
// KeraLua's native Lua 5.4.
using System;
using System.Runtime.InteropServices;

namespace XLua.LuaDLL
{
    /// <summary>A C# function Lua can call; it reads its arguments from L and returns the result count.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int lua_CSFunction(IntPtr L);

    /// <summary>
    /// The C API as the wrappers use it. luaL_error does not raise here: on Mono a longjmp must never
    /// cross C# frames, so it leaves an error marker and the message as the function's results, and
    /// the Lua-side trampoline around every registered C# function raises the error (ObjectTranslator).
    /// </summary>
    public static class Lua
    {
        internal static KeraLua.Lua S(IntPtr L)
        {
            return KeraLua.Lua.FromIntPtr(L);
        }

        public static int lua_gettop(IntPtr L) { return S(L).GetTop(); }

        public static int luaL_error(IntPtr L, string message)
        {
            return ObjectTranslator.PushError(L, message);
        }

        public static LuaTypes lua_type(IntPtr L, int idx) { return (LuaTypes)(int)S(L).Type(idx); }

        public static bool lua_isnil(IntPtr L, int idx) { return S(L).IsNil(idx); }

        public static bool lua_isint64(IntPtr L, int idx) { return S(L).IsInteger(idx); }

        public static bool lua_toboolean(IntPtr L, int idx) { return S(L).ToBoolean(idx); }

        public static double lua_tonumber(IntPtr L, int idx) { return S(L).ToNumber(idx); }

        /// <summary>Integers as they are, floats truncated toward zero, anything else 0.</summary>
        public static long lua_toint64(IntPtr L, int idx)
        {
            KeraLua.Lua lua = S(L);
            if (lua.IsInteger(idx))
            {
                return lua.ToInteger(idx);
            }
            return lua.Type(idx) == KeraLua.LuaType.Number ? (long)lua.ToNumber(idx) : 0;
        }

        public static int xlua_tointeger(IntPtr L, int idx) { return (int)lua_toint64(L, idx); }

        /// <summary>Strings, and numbers converted (the slot then holds the string); null otherwise.</summary>
        public static string lua_tostring(IntPtr L, int idx)
        {
            KeraLua.Lua lua = S(L);
            KeraLua.LuaType t = lua.Type(idx);
            return t == KeraLua.LuaType.String || t == KeraLua.LuaType.Number ? lua.ToString(idx, false) : null;
        }

        public static void lua_pushboolean(IntPtr L, bool value) { S(L).PushBoolean(value); }

        public static void lua_pushnumber(IntPtr L, double value) { S(L).PushNumber(value); }

        public static void xlua_pushinteger(IntPtr L, int value) { S(L).PushInteger(value); }

        public static void lua_pushstring(IntPtr L, string value)
        {
            if (value == null)
            {
                S(L).PushNil();
            }
            else
            {
                S(L).PushString(value);
            }
        }

        public static void lua_pushlightuserdata(IntPtr L, IntPtr value) { S(L).PushLightUserData(value); }
    }
}
