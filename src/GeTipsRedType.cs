/// <summary>
/// Friend red-point bits of the hint mask, as ints (tested with &amp; and sent by C2S_DelHint).
/// </summary>
public static class GeTipsRedType
{
    public const int Gt_FriendAdd = (int)HintType.ApplyFriend;
    public const int Gt_FriendCat = (int)HintType.Chat;
}
