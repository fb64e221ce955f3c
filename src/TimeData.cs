/// <summary>
/// A countdown split into hours, minutes and seconds.
/// </summary>
public class TimeData
{
    public int m_Hour;
    public int m_Minute;
    public int m_Second;
}
