/*
 * Clothing item that reads its body-part types from the semicolon-separated PartTypes field of its
 * table row. It parses that field once and caches the list, which drives IsSuit and PartType.
 */
using System.Collections.Generic;

public class ItemCloth : Item
{
    private List<PlayerPartType> mPartTypes;

    public bool IsSuit
    {
        get { return PartTypes.Count > 1; }
    }

    public List<PlayerPartType> PartTypes
    {
        get
        {
            // The list is built on first read and never rebuilt, since nothing resets mPartTypes.
            if (mPartTypes == null)
            {
                mPartTypes = new List<PlayerPartType>();
                string[] strs = Table.tableCloth.PartTypes.Split(';');
                foreach (string s in strs)
                {
                    // Each entry must parse as a byte, so "1;3" gives two parts and IsSuit is
                    // true. An empty entry makes byte.Parse throw.
                    mPartTypes.Add((PlayerPartType) byte.Parse(s));
                }
            }
            return mPartTypes;
        }
    }

    public PlayerPartType PartType
    {
        // Falls back to PlayerPartType.NULL when the list is empty.
        get { return PartTypes.Count > 0 ? PartTypes[0] : PlayerPartType.NULL; }
    }

    #region LogicVariables

    public int avatarModelId //时装模型ID
    {
        get { return ItemId; }
    }

    #endregion


    /// <summary>
    /// Same parsing for a bare table row with no item instance. The result is rebuilt on every
    /// call.
    /// </summary>
    public static List<PlayerPartType> GetPartTypes(Table_Item itemTable)
    {
        List<PlayerPartType> types = new List<PlayerPartType>();
        string[] strs = itemTable.tableCloth.PartTypes.Split(';');
        foreach (string s in strs)
        {
            types.Add((PlayerPartType) byte.Parse(s));
        }
        return types;
    }
}
