/*
 * Wraps an hcore Avatar and exposes its int dressing flag as the AvatarFlag enum, along with its
 * item list; both members read and write the wrapped Avatar directly.
 */
using System.Collections.Generic;
using hcore;

public class AvatarInfo {
    private Avatar _avatar = new Avatar();

    public AvatarInfo() { }

    public AvatarInfo(Avatar avatar) {
        _avatar = avatar;
    }

    /* 服装、角色装扮，目前是 0 为普通玩家， 0x1 为春天怪兽， 0x2为小熊孩子 */
    public enum AvatarFlag
    {
        ADF_Normal        = 0,
        ADF_SpringMonster = 1,
        ADF_BearKid       = 1 << 1,
    }

    public AvatarFlag DressingFlag
    {
        get {
            return (AvatarFlag)_avatar.dressingFlags;
        }
        set {
            _avatar.dressingFlags = (int)value;
        }
    }

    public List<AvatarItem> items { get { return _avatar.items; } }
}
