/*
 * The item managers and their registry. Each Item*Manager registers itself, in its constructor,
 * for the (Type, SubType) pairs it makes items for; the registry hands each one on to
 * ItemFactoryManager as the factory of those pairs. The managers are built by the family
 * registries that ItemFactoryRegistry creates, so the first use of ItemFactoryManager fills both.
 */
using System.Collections.Generic;
using hcore;
using ItemFactoryManagement;
using ItemManagers;

namespace ItemLogic
{
    abstract class ItemManagerBase : ItemFactories.ItemFactory
    {
    }
}

namespace ItemRegistry
{
    using ItemLogic;

    class ItemManagerRegistry
    {
        private Dictionary<KeyValuePair<int, int>, ItemManagerBase> m_managers = new Dictionary<KeyValuePair<int, int>, ItemManagerBase>();
        private Dictionary<int, int> m_subTypeGroups = new Dictionary<int, int>();

        public void RegisterManager(int itemType, int itemSubType, ItemManagerBase manager)
        {
            m_managers[new KeyValuePair<int, int>(itemType, itemSubType)] = manager;
            Singleton<ItemFactoryManager>.instance.RegisterFactory(itemType, itemSubType, manager);
        }

        /// <summary>The package group (tab) that items of the sub type are listed in.</summary>
        public void RegisterSubTypeGroup(int itemSubType, int group)
        {
            m_subTypeGroups[itemSubType] = group;
        }

        /// <summary>An item of the kind its table row names, holding the data; ItemUnknown when no manager makes that kind, null when the id has no row.</summary>
        public Item CreateItem(ItemData data)
        {
            Item item = Singleton<ItemFactoryManager>.instance.CreateItem(data.itemId) ?? (Table_Item.getById(data.itemId) == null ? null : new ItemUnknown());
            if (item != null) item.init(data, null);
            return item;
        }
    }
}

/// <summary>Clothes, weapons and vehicles.</summary>
class ClothItemRegistry
{
    public ClothItemRegistry()
    {
        new ItemClothManager();
        new ItemWeaponManager();
        new ItemVehicleManager();
    }
}

/// <summary>Fitments, pets and skills used in the games.</summary>
class GameItemRegistry
{
    public GameItemRegistry()
    {
        new ItemFitmentManager();
        new ItemPetManager();
        new ItemSkillManager();
    }
}

/// <summary>Useable items: tickets, gifts, discounts and the like.</summary>
class MoneyItemRegistry
{
    public MoneyItemRegistry()
    {
        new ItemUseableManager();
    }
}

/// <summary>The remaining families have no item kinds of their own: their items are useable items.</summary>
class FlowerItemRegistry { }

class GongziItemRegistry { }

class SexItemRegistry { }

class NjdjNianNianItemRegistry { }
