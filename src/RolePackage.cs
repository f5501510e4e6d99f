/*
 * The role's package: the items from the login data, made through the item manager registry and
 * kept by item uuid. useItem asks the server and applies the changed items it answers with.
 */
using System.Collections.Generic;
using hcore;

public class RolePackage : RoleComponent<RolePackage, RolePackageProxy>
{
    private Dictionary<long, Item> m_items = new Dictionary<long, Item>();

    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<RolePackageInterface>(RolePackageProxy.interface_name());
    }

    protected override void init(LoginData loginData)
    {
        foreach (ItemData data in loginData.items)
        {
            updateItem(data);
        }
    }

    public List<Item> getAllItems()
    {
        return new List<Item>(m_items.Values);
    }

    public Item getItem(long itemUuid)
    {
        Item item;
        m_items.TryGetValue(itemUuid, out item);
        return item;
    }

    /// <summary>An item whose count reached 0 leaves the package.</summary>
    public void updateItem(ItemData data)
    {
        Item item = getItem(data.itemUuid);
        if (data.count <= 0)
        {
            m_items.Remove(data.itemUuid);
        }
        else if (item != null)
        {
            item.update(data);
        }
        else if ((item = Singleton<ItemRegistry.ItemManagerRegistry>.instance.CreateItem(data)) != null)
        {
            m_items[data.itemUuid] = item;
        }
    }

    public void useItem(int itemId, int count, long targetUuid, int param1, int param2, Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_proxy.useItem(itemId, count, targetUuid, param1, param2, (changed) =>
        {
            foreach (ItemData data in changed)
            {
                updateItem(data);
            }
            if (callback != null)
            {
                callback();
            }
        }, exception_callback);
    }
}
