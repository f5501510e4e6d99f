/*
 * Maps the cloth, suit and decoration subtypes of ITEM_CLOTH to this manager and puts each in
 * subtype group 1. It creates ItemCloth instances for the registry to use.
 */
using FrameWork.Logic.AttributeAndComponent;
using UnityEngine;
using hcore;
using Pathfinding.RVO;
namespace ItemManagers
{
    class ItemClothManager : ItemLogic.ItemManagerBase
    {
        public ItemClothManager()
        {
            // Registration happens in the constructor, so creating the manager is what makes the
            // registry aware of it. The same instance is registered for each of the three
            // subtypes.
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int) ItemType.ITEM_CLOTH, (int) ItemSubType.CLOTH_CLOTH, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int) ItemType.ITEM_CLOTH, (int) ItemSubType.CLOTH_SUIT, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int) ItemType.ITEM_CLOTH, (int) ItemSubType.CLOTH_DECORATION, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int) ItemSubType.CLOTH_CLOTH, 1);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int) ItemSubType.CLOTH_SUIT, 1);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int) ItemSubType.CLOTH_DECORATION, 1);
        }

        /// <summary>
        /// A new, empty ItemCloth for each request; it reads its part types later from its table
        /// row.
        /// </summary>
        public override Item CreateItem()
        {
            return new ItemCloth();
        }
    }
}
