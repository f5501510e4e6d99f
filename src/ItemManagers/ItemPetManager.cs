/*
 * Registers this manager for the PET_PET subtype of ITEM_PET, with subtype group 4, and creates
 * ItemPet objects on request.
 */
using FrameWork.Logic.AttributeAndComponent;
using UnityEngine;
using hcore;
using Pathfinding.RVO;
namespace ItemManagers
{
    class ItemPetManager : ItemLogic.ItemManagerBase
    {
        public ItemPetManager()
        {
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int)ItemType.ITEM_PET, (int)ItemSubType.PET_PET, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.PET_PET, 4);
        }

        public override Item CreateItem()
        {
            return new ItemPet();
        }
    }
}
