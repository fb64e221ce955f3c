/// <summary>
/// Remembers the card list's sort toggle across openings; m_selectType is 1-based (1..3).
/// </summary>
public class PersonCardLstData
{
    private static PersonCardLstData m_Instance = null;

    public int m_selectType = 1;

    public static PersonCardLstData getInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new PersonCardLstData();
        }
        return m_Instance;
    }
}
