/// <summary>
/// Callback without arguments (for example at the end of a tween).
/// </summary>
public delegate void CallBackFunc();
