/*
 * Registers this manager for the FITMENT_FITMENT subtype of ITEM_FITMENT, with subtype group 1,
 * and creates ItemFitment objects on request.
 */
using FrameWork.Logic.AttributeAndComponent;
using UnityEngine;
using hcore;
using Pathfinding.RVO;
namespace ItemManagers
{
    class ItemFitmentManager : ItemLogic.ItemManagerBase
    {
        public ItemFitmentManager()
        {
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int) ItemType.ITEM_FITMENT, (int) ItemSubType.FITMENT_FITMENT, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int) ItemSubType.FITMENT_FITMENT, 1);
        }

        public override Item CreateItem()
        {
            return new ItemFitment();
        }
    }
}
