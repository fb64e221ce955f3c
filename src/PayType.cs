/// <summary>
/// Currency shown on a command button: Gold is dollars (PlayerData.g_Dollar), Dimond is gems
/// (PlayerData.g_Gold).
/// </summary>
public enum PayType
{
    None,
    Gold,
    Dimond,
}
