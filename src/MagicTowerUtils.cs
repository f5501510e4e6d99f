/*
 * The size of a tower floor in squares; grids list the squares row by row (index y * width + x).
 */
public static class MagicTowerUtils
{
    public const int TowerWidth = 11;
    public const int TowerHeight = 11;
}
