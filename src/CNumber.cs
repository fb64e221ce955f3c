/// <summary>
/// Number formatting for the UI.
/// </summary>
public class CNumber
{
    /// <summary>
    /// Seconds as the two largest units, the same text as CTool.SecToString (e.g. 3700 gives "1H 1M").
    /// </summary>
    public static string SecToString(int sec)
    {
        return CTool.SecToString(sec);
    }
}
