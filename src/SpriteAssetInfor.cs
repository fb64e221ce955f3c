using UnityEngine;
using System;

/// <summary>
/// One entry of an atlas: an ID, a name, the pivot and the rect inside the texture, plus the Sprite
/// used when assigning.
/// </summary>
[Serializable]
public class SpriteAssetInfor  {

    //ID序列
    public int ID;

    //名称
    public string name;

    //原点
    public Vector2 pivot;

    //位置、尺寸
    public Rect rect;

    //UISprite 组件赋值时候，使用的对象
    public Sprite sprite;
}
