/*
 * Registers this manager for the CLOTH_WEAPON subtype of ITEM_CLOTH, with subtype group 3, and
 * creates ItemWeapon instances for those items.
 */
using FrameWork.Logic.AttributeAndComponent;
using UnityEngine;
using SnapshotItemData = hcore.SnapshotItemData;
using ItemData = hcore.ItemData;
using hcore;
using Pathfinding.RVO;
namespace ItemManagers
{
    class ItemWeaponManager : ItemLogic.ItemManagerBase
    {
        public ItemWeaponManager()
        {
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int) ItemType.ITEM_CLOTH, (int) ItemSubType.CLOTH_WEAPON, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup((int)ItemSubType.CLOTH_WEAPON, 3);
        }

        public override Item CreateItem()
        {
            return new ItemWeapon();
        }
    }
}
