// Stands in for xLua's code-generation attributes. Here they only mark code: every type is reached
// by reflection or through the generated wrappers, whatever the marks say.
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
        GCOptimize = 1,
    }

    /// <summary>Marks a type or member that Lua calls.</summary>
    public class LuaCallCSharpAttribute : Attribute
    {
        public GenFlag Flag { get; private set; }

        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No)
        {
            Flag = flag;
        }
    }

    /// <summary>Marks a delegate or interface that C# uses to call Lua.</summary>
    public class CSharpCallLuaAttribute : Attribute
    {
    }

    /// <summary>Marks a type open to hot fixes from Lua.</summary>
    public class HotfixAttribute : Attribute
    {
    }

    /// <summary>Marks a member left out of generated code.</summary>
    public class BlackListAttribute : Attribute
    {
    }

    /// <summary>Marks a method handed to native code as a callback.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public Type Type { get; private set; }

        public MonoPInvokeCallbackAttribute(Type type)
        {
            Type = type;
        }
    }
}
