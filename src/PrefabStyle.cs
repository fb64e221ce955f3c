/// <summary>
/// Where a cached prefab came from: Resources.Load, or an asset bundle of the package.
/// </summary>
public enum PrefabStyle
{
    Resource = 0,
    Asset = 1,
    AssetBundle = 2,
}
