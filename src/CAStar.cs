using UnityEngine;

/// <summary>
/// The A* grid of the town (set on the ground in the town prefab): width x height tiles of
/// tileSize map cells each, indexed tiles[x, y].
/// </summary>
public class CAStar : MonoBehaviour
{
    [HideInInspector]
    public AStarTile[,] tiles;
    [HideInInspector]
    public float m_TileSize;

    public void Init(int width, int height, float tileSize)
    {
        m_TileSize = tileSize;
        tiles = new AStarTile[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                tiles[x, y] = new AStarTile(x, y);
            }
        }
    }

    public void Release()
    {
        tiles = null;
    }
}
