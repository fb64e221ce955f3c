/// <summary>
/// One employee placed in a building, as the building info reply lists them.
/// </summary>
public class BuildingEmployee
{
    public int hole;
    public int emId;
    public int elevel;
    public string ename;
    public string eicon;
}
