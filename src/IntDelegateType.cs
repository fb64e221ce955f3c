/// <summary>
/// Lower bound of an IntDelegate / LongDelegate: Normal stores no negative value.
/// </summary>
public enum IntDelegateType
{
    Normal = 0,
    AllowNegative = 1,
}
