/*
 * Builds Avatar data from item information: it appends bare item ids as avatar entries and turns
 * item flag bits into avatar item flags.
 */
using System.Collections.Generic;
using hcore;

/// <summary>
/// 专门用于处理Avatar相关的逻辑。比如说根据道具的相关信息生成Avatar相关数据
/// </summary>
public static class AvatarUtils {

    // 增加avatar的道具列表
    public static void AddAvatarItems(Avatar avatar, List<int> items) {
        foreach (int itemId in items) {
            // Each id gets flag 0 and empty custom data, with no duplicate check.
            avatar.items.Add(new AvatarItem(itemId, 0, new Dictionary<int, NetBuffer>()));
        }
    }

    /// <summary>
    /// The ADF_SpringMonster (1) and ADF_BearKid (2) bits carry over: flags 3 gives 3, and flags
    /// 4 gives 0.
    /// </summary>
    public static int getAvatarFlagFromItemFlags(int flags) {
        int dressFlag = 0;
        if ((flags & (int)AvatarInfo.AvatarFlag.ADF_SpringMonster) != 0) {
            dressFlag |= (int)AvatarInfo.AvatarFlag.ADF_SpringMonster;
        }
        if ((flags & (int)AvatarInfo.AvatarFlag.ADF_BearKid) != 0) {
            dressFlag |= (int)AvatarInfo.AvatarFlag.ADF_BearKid;
        }
        return dressFlag;
    }
};
