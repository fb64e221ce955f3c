/// <summary>
/// Edit mode of a town (CTown.SetEditModel); None leaves any editing.
/// </summary>
public enum TownEditMode
{
    None,
}
