/// <summary>
/// Bits of the player's hint mask (PlayerData.g_Hint, server int_hint). ApplyFriend and Chat are
/// the bits GeTipsRedType names.
/// </summary>
[System.Flags]
public enum HintType
{
    ApplyFriend = 1 << 0,
    Chat = 1 << 1,
    Mail = 1 << 2,
    Person = 1 << 3,
    My_Person = 1 << 4,
    Gift_Tip = 1 << 5,
    Achievement = 1 << 6,
    Mission = 1 << 7,
    Vip = 1 << 8,
    Invest = 1 << 9,
}
