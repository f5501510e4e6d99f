/*
 * Registers this manager for the active and passive subtypes of ITEM_SKILL and places both in
 * subtype group 2. Every created item is an ItemSkill, whichever of the two subtypes it is.
 */
using FrameWork.Logic.AttributeAndComponent;
using UnityEngine;
using hcore;
using Pathfinding.RVO;
namespace ItemManagers
{
    class ItemSkillManager : ItemLogic.ItemManagerBase
    {
        public ItemSkillManager()
        {
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int) ItemType.ITEM_SKILL,
                (int) ItemSubType.SKILL_ACTIVE, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterManager(
                (int) ItemType.ITEM_SKILL,
                (int) ItemSubType.SKILL_PASSIVE, this);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.SKILL_ACTIVE, 2);
            Singleton<ItemRegistry.ItemManagerRegistry>.instance.RegisterSubTypeGroup(
                (int)ItemSubType.SKILL_PASSIVE, 2);
        }

        public override Item CreateItem()
        {
            return new ItemSkill();
        }
    }
}
