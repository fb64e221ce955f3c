/*
 * Defines a special building that can be placed anywhere and always needs electricity.
 */
using UnityEngine;

public class CDefaultBuilding : CSpecialBuilding 
{
    protected override bool IsVacant(bool isInit = false)//可以放置的值永远为true
    {
        return true;
    }

    public override bool IsNeedElectricity()
    {
        return true;
    }
}
