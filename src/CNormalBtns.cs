/// <summary>
/// Button ids shared by the staff screens (CPersonListDlg.OnMessage).
/// </summary>
public class CNormalBtns
{
    /// <summary>
    /// Page buttons; they must stay below 3, the first of CPersonListDlg's own ids.
    /// </summary>
    public enum P2B
    {
        BTN_CLOSE = 0,
        BTN_PERSON_PAGE = 1,
        BTN_UNIVERSITY_PAGE = 2,
    }
}
