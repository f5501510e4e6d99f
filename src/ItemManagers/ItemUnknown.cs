/*
 * Item subclass that adds nothing to the base Item.
 */
using FrameWork.Logic.AttributeAndComponent;
using UnityEngine;
using hcore;
using Pathfinding.RVO;
namespace ItemManagers
{
    class ItemUnknown : Item
    {
    }
}
