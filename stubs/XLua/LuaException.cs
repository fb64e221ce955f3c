// Stands in for xLua's LuaException: a Lua error seen from C#, carrying Lua's message.
using System;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
