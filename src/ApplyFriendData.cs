using UnityEngine;
using XLua;

/// <summary>
/// Subclass of FriendBaseData that adds no members of its own.
/// </summary>
public class ApplyFriendData : FriendBaseData
{
    public ApplyFriendData()
    { }
}
