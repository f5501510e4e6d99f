/*
 * Weapon item that extends ItemCloth, so it keeps the part-type parsing. Its level comes from
 * WeaponData, decoded lazily from custom-data key 3 and cached until update.
 */
using hcore;

public class ItemWeapon : ItemCloth
{
    private WeaponData mWeaponData;

    #region LogicVariables

    public int weaponId
    {
        get { return Table.Id; }
    }

    public int level
    {
        get { return weaponData.level; }
    }

    #endregion

    public WeaponData weaponData
    {
        get
        {
            NetBuffer buffer;
            // Returns null when item data or the key-3 entry is missing.
            if (mWeaponData == null && item_data_ != null && item_data_.customDatas.TryGetValue(3, out buffer))
            {
                object obj = null;
                hcore.Serializer.Load(new NetInStream(buffer), hcore.Serializer.DataType.DT_Object, typeof(WeaponData),
                    ref obj);
                mWeaponData = (WeaponData)obj;
            }
            return mWeaponData;
        }
    }

    public override void update(ItemData data)
    {
        // Chains through the base update before dropping the cached weapon data.
        base.update(data);
        mWeaponData = null;
    }
}
