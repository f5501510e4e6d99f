/*
 * Base for anything that wears items. It keeps an Avatar (model, appearance and item list) plus a
 * dictionary of the equipped Item objects keyed by item uuid. init copies the appearance and pulls
 * in every package item dressed by this owner. equip marks items dressed or undressed in the
 * shared RolePackage and keeps both collections in step through _addEquipItem and
 * _removeEquipItem. Subclasses supply the role and the owner id.
 */
using System;
using System.Collections.Generic;
using hcore;

public abstract class IAvatarOwner {
    public abstract Role getRole();

    // 使用外形初始化
    public void init(int modelId, List<byte> appearenceData) {
        _avatar.modelId = modelId;
        _avatar.appearenceData = appearenceData;

        // init equip items
        foreach (Item item in RolePackage.Instance.getAllItems()) {
            // An item is taken only if it is both dressed and dressed by this owner's id, so items
            // worn by another owner are skipped.
            if (item.Dressed && item.DresserId == getOwnerId()) {
                _addEquipItem(item);
            }
        }
    }

    public Avatar getAvatar() {
        return _avatar;
    }

    public abstract long getOwnerId();

    public Dictionary<long, Item> getEquipItems() {
        return _itemDict;
    }

    // 添加/取消道具穿戴，如果传入null或者是不存在的道具id则不操作
    public void equip(List<long> equips, List<long> unequips) {
        // 穿戴道具
        if (equips != null) {
            // Equips run before unequips, so a uuid found in both lists ends up undressed.
            foreach (long item_uuid in equips) {
                Item item = RolePackage.Instance.getItem(item_uuid);
                if (item != null) {
                    item.Data.dressed = 1;
                    item.Data.dresserId = getOwnerId();
                    _addEquipItem(item);
                }
            }
        }

        // 取消穿戴道具
        if (unequips != null) {
            foreach (long item_uuid in unequips) {
                Item item = RolePackage.Instance.getItem(item_uuid);
                if (item != null) {
                    item.Data.dressed = 0;
                    item.Data.dresserId = 0;
                    _removeEquipItem(item);
                }
            }
        }
    }

    protected IAvatarOwner() {}

    private void _addEquipItem(Item item) {
        // The dictionary is keyed by uuid and overwritten on repeat, while the avatar list holds
        // one entry per item id: two uuids with the same item id give two dictionary entries but
        // one avatar entry.
        _itemDict[item.ItemUuid] = item;

        // 排除重复的
        if (!Expand.Contains(_avatar.items, delegate(AvatarItem data) { return data.itemId == item.ItemId; })) {
            _avatar.items.Add(new AvatarItem(item.ItemId, AvatarUtils.getAvatarFlagFromItemFlags(item.Data.flags), item.Data.customDatas));
        }
    }
    
    private void _removeEquipItem(Item item) {
        _itemDict.Remove(item.ItemUuid);

        foreach (AvatarItem avatarItem in _avatar.items) {
            if (item.ItemId == avatarItem.itemId) {
                // The break right after Remove ends the foreach, so the list is never enumerated
                // after it changes; only the first entry with that item id is removed.
                _avatar.items.Remove(avatarItem);
                break;
            }
        }
    }

    public void onAvatarChange(Avatar avatar) {
        // Only the Avatar is replaced; _itemDict keeps its entries.
        _avatar = avatar;
    }

    private Avatar _avatar = new Avatar();
    private Dictionary<long, Item> _itemDict = new Dictionary<long, Item>();
}
