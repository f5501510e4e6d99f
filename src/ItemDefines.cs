/// <summary>
/// Fixed item ids for horns, chat faces, tickets and flowers, kept as mutable static fields for
/// comparison with item ids.
/// </summary>
public static class ItemDefines
{
    public static int HornItemId = 101000001;
    public static int BigHornItemId = 101000002;
    public static int SuperHornItemId = 101000003;

    public static int DefauleChatFaceItemId = 106000001;
    public static int CustomSmallChatFaceItemId = 106000002;
    public static int CustomChatFaceItemId = 106000003;

    public static int TicketItemId = 100000002;
    public static int FlowerItemId = 100000021;
}
