/// <summary>
/// One chat line: the sender's id, its type and the text.
/// </summary>
public class ChatData
{
    public int g_Id;
    //0 text; above 0 a request to rent an employee of that grade
    public int g_Type;
    public string g_Chat;

    public ChatData()
    {
    }
}
