/*
 * Registers this manager for six ITEM_USEABLE subtypes, each in subtype group 1, and creates plain
 * ItemUnknown instances for them. It also subscribes to E_CollectItemTipsMenu to add entries to an
 * item's tips menu.
 */
using FrameWork.Logic.AttributeAndComponent;
using UnityEngine;
using SnapshotItemData = hcore.SnapshotItemData;
using ItemData = hcore.ItemData;
using hcore;
using FrameWork.Event;
using Pathfinding.RVO;
using FrameWork.ObjectPool;
using System.Collections.Generic;
namespace ItemManagers
{
    class ItemUseableManager : ItemLogic.ItemManagerBase
    {
        public ItemUseableManager()
        {
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int)ItemType.ITEM_USEABLE, (int)ItemSubType.USEABLE_USEABLE, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int)ItemType.ITEM_USEABLE, (int)ItemSubType.USEABLE_GIFT, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int)ItemType.ITEM_USEABLE, (int)ItemSubType.USEABLE_DISCOUNT, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int)ItemType.ITEM_USEABLE, (int)ItemSubType.USEABLE_FREE, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int)ItemType.ITEM_USEABLE, (int)ItemSubType.USEABLE_RAREITY, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int)ItemType.ITEM_USEABLE, (int)ItemSubType.USEABLE_PATCH, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.USEABLE_USEABLE, 1);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.USEABLE_GIFT, 1);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.USEABLE_DISCOUNT, 1);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.USEABLE_FREE, 1);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.USEABLE_RAREITY, 1);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.USEABLE_PATCH, 1);

            // The subscription is made per constructed manager, inside the constructor, alongside
            // the registry calls.
            EventManager.RegisterEventHandler<E_CollectItemTipsMenu>(OnCollectItemTipsMenu);
        }

        public override Item CreateItem()
        {
            // No useable-specific subclass is created; all useable subtypes share ItemUnknown.
            return new ItemUnknown();
        }

        void OnCollectItemTipsMenu(E_CollectItemTipsMenu evt)
        {
            // Filters by ItemType only, so every useable subtype receives these entries.
            if (evt.item.ItemType != (int)ItemType.ITEM_USEABLE)
                return;

            // The "使用" (use) entry appears only for items with an ItemLogic table row. It uses one
            // unit of the item for the current role's uuid.
            if (Table_ItemLogic.getByItemId(evt.item.ItemId) != null)
            {
                evt.menus.Add(new KeyValuePair<string, System.Action<Item>>("使用", (Item item) =>
                {
                    RolePackage.Instance.useItem(item.ItemId, 1, Role.Instance.Uuid, -1, -1);
                }));
            }

            // The "丢弃" (discard) entry is added for every useable item, after the use entry when
            // that entry is present.
            evt.menus.Add(new KeyValuePair<string, System.Action<Item>>("丢弃", (Item item) => { }));
        }
    }
}
