using UnityEngine;

/// <summary>
/// Oil-field town; behaviour comes entirely from CTown.
/// </summary>
public class COilField : CTown
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public COilField()
        : base()
    {
    }
}
