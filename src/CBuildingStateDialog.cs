/// <summary>
/// The state icons over a building ("Infrastructure/state"); its children are the icons that Lua
/// switches on.
/// </summary>
public class CBuildingStateDialog : CDialogBase
{
}
