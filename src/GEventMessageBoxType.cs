/// <summary>
/// Message box ids carried in ShowMessBox / MessageBoxOK. 1 and 2 are the exchange's boxes
/// (S2C_PayInfo int_pos), so the named ones start above them.
/// </summary>
public enum GEventMessageBoxType
{
    MergeCard = 10,
}
