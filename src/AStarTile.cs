/// <summary>
/// One cell of the A* grid, at column x and row y.
/// </summary>
public class AStarTile
{
    public int x;
    public int y;

    public AStarTile(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
