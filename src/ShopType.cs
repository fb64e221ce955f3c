/// <summary>
/// Which shop CShopDlg.Show opens; Normal lists the buildings that can be placed in the current
/// town.
/// </summary>
public enum ShopType
{
    Normal,
}
