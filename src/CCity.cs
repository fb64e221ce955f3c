using UnityEngine;

/// <summary>
/// The main city (scene index 0); behaviour comes entirely from CTown.
/// </summary>
public class CCity : CTown
{
    public CCity()
        : base()
    {
    }
}
