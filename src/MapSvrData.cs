/// <summary>
/// Map tile and cell kinds are numbered from 1, so zero matches no member.
/// </summary>
enum MapTileType
{
    Wall = 1,
    Road,
    UpLevel,
    DownLevel,
}


enum MapCellType
{
    Wall = 1,
    Road,
    UpLevel,
    DownLevel,
    Item,
    Monster,
    Exchange,
    Shop,
    CopyEntry
}
