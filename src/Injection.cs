using System;

/// <summary>
/// An object set in the Inspector that LuaUnityDialog hands to its Lua script as a global named name.
/// </summary>
[Serializable]
public class Injection
{
    public string name;
    public UnityEngine.Object value;
}
