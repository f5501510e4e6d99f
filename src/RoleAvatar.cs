/*
 * The role's own avatar: the IAvatarOwner of the role, whose equip and unequip go to the server
 * and, once it answers, mark the package items dressed or undressed.
 */
using System.Collections.Generic;
using hcore;

public class RoleAvatar : RoleComponent<RoleAvatar, RoleAvatarProxy>
{
    private class Owner : IAvatarOwner
    {
        public Role role;

        public override Role getRole()
        {
            return role;
        }

        public override long getOwnerId()
        {
            return role.Uuid;
        }
    }

    private Owner m_owner = new Owner();
    private Avatar m_loginAvatar;

    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<RoleAvatarInterface>(RoleAvatarProxy.interface_name());
        // The worn items come from the package, which exists once every component is created.
        EventManager.RegisterEventHandler<E_StartRoleComponents>((evt) =>
        {
            Instance.m_owner.init(Instance.m_loginAvatar.modelId, Instance.m_loginAvatar.appearenceData);
        });
    }

    protected override void init(LoginData loginData)
    {
        m_owner.role = m_role;
        m_loginAvatar = loginData.avatar;
    }

    public Avatar getAvatar()
    {
        return m_owner.getAvatar();
    }

    public Dictionary<long, Item> getEquipItems()
    {
        return m_owner.getEquipItems();
    }

    public void equip(long ownerUuid, List<Item> items, Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_proxy.equip(ownerUuid, items.ConvertAll(item => item.ItemUuid), (equips, unequips) =>
        {
            m_owner.equip(equips, unequips);
            if (callback != null)
            {
                callback();
            }
        }, exception_callback);
    }

    public void unequip(long ownerUuid, long itemUuid, Callback<long> callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_proxy.unequip(ownerUuid, itemUuid, (unequipped) =>
        {
            m_owner.equip(null, new List<long> { unequipped });
            if (callback != null)
            {
                callback(unequipped);
            }
        }, exception_callback);
    }
}
