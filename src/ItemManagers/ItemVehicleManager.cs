/*
 * Registers this manager for the VEHICLE_VEHICLE subtype under ITEM_CLOTH, with subtype group 1,
 * and creates ItemVehicle objects. It also adds an equip or unequip entry to a vehicle's tips
 * menu.
 */
using FrameWork.Logic.AttributeAndComponent;
using UnityEngine;
using hcore;
using FrameWork.Event;
using Pathfinding.RVO;
using FrameWork.ObjectPool;
using System.Collections.Generic;
namespace ItemManagers
{
    class ItemVehicleManager : ItemLogic.ItemManagerBase
    {
        public ItemVehicleManager()
        {
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int)ItemType.ITEM_CLOTH, (int)ItemSubType.VEHICLE_VEHICLE, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.VEHICLE_VEHICLE, 1);

            EventManager.RegisterEventHandler<E_CollectItemTipsMenu>(OnCollectItemTipsMenu);
        }

        public override Item CreateItem()
        {
            return new ItemVehicle();
        }

        void OnCollectItemTipsMenu(E_CollectItemTipsMenu evt)
        {
            // Filters by subtype only, regardless of the item's type.
            if (evt.item.ItemSubType != (int)ItemSubType.VEHICLE_VEHICLE)
                return;

            // A dressed vehicle offers only "卸下" (unequip), and an undressed one only "装备"
            // (equip). Both act on the item's owner uuid.
            if (evt.item.Dressed)
            {
                evt.menus.Add(new KeyValuePair<string, System.Action<Item>>("卸下", (Item item) =>
                {
                    RoleAvatar.Instance.unequip(item.OwnerUuid, item.ItemUuid);
                }));
            }
            else
            {
                evt.menus.Add(new KeyValuePair<string, System.Action<Item>>("装备", (Item item) =>
                {
                    // equip takes a list, so the single item is wrapped in a one-element list.
                    RoleAvatar.Instance.equip(item.OwnerUuid, new List<Item>() { item });
                }));
            }
        }
    }
}
