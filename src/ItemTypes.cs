/*
 * Item type numbers as the item table's Type and SubType columns hold them, the keys of item
 * custom data, the avatar part types, and small list helpers.
 */
using System;
using System.Collections.Generic;

public enum ItemType
{
    ITEM_CLOTH = 1,
    ITEM_FITMENT = 2,
    ITEM_PET = 3,
    ITEM_SKILL = 4,
    ITEM_USEABLE = 5,
}

public enum ItemSubType
{
    CLOTH_CLOTH = 101,
    CLOTH_SUIT = 102,
    CLOTH_DECORATION = 103,
    CLOTH_WEAPON = 104,
    VEHICLE_VEHICLE = 105,
    FITMENT_FITMENT = 201,
    PET_PET = 301,
    SKILL_ACTIVE = 401,
    SKILL_PASSIVE = 402,
    USEABLE_USEABLE = 501,
    USEABLE_GIFT = 502,
    USEABLE_DISCOUNT = 503,
    USEABLE_FREE = 504,
    USEABLE_RAREITY = 505,
    USEABLE_PATCH = 506,
}

public enum TableItem_ItemType
{
    CarCloth = 106,
}

/// <summary>Keys of ItemData.customDatas; fitment, skill, weapon and pet data use 1, 2, 3 and 11.</summary>
public enum ItemCustomType
{
    FITMENT_PICTURE = 4,
    FITMENT_COLOR = 5,
    COMM_VEHICLE = 10,
}

/// <summary>Keys of AvatarItem.customDatas.</summary>
public enum DataResID
{
    ENUM_PICTURE_CLOTH_DATA = 6,
    ENUM_COLOR_CLOTH_DATA = 7,
    ENUM_CUSTOM_TITLE_DATA = 8,
    ENUM_AVATAR_PAINT_DATA = 9,
}

/// <summary>Where a cloth is worn; Table_Cloth.PartTypes lists the numbers.</summary>
public enum PlayerPartType : byte
{
    NULL = 0,
    VehiclePart = 100,
}

public static class Expand
{
    public static bool IsInstance<T>(object obj)
    {
        return obj is T;
    }

    public static bool Contains<T>(List<T> list, Predicate<T> match)
    {
        return list.Exists(match);
    }
}
