/*
 * Asset pairing a source texture with its list of sprite entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class UGUISpriteAsset : ScriptableObject {

    //内存中图集
    public Texture texSource;

    //Sprite 数据集合
    public List<SpriteAssetInfor>listSpriteAssetInfor;
}
