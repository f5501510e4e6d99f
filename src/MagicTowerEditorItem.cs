/*
 * One square of the tower grid in the editor: its column and row and whether it can be walked on.
 */
public class MagicTowerEditorItem
{
    public int x;
    public int y;
    public bool canMoveTo = true;
}
