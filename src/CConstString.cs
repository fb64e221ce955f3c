/*
 * Shares one static StringBuilder; ResetSB empties it for reuse, keeping its capacity.
 */
using System.Text;

public class CConstString
{
    static public StringBuilder s_SB = new StringBuilder(256);

    public CConstString()
    {
    }

    static public void ResetSB()
    {
        s_SB.Length = 0;
    }
}
