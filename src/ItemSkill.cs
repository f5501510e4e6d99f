/*
 * Skill item whose id is the first parameter of its table row. Its level comes from SkillData,
 * decoded lazily from custom-data key 2 and cached until update.
 */
using hcore;

public class ItemSkill : Item
{
    private SkillData mSkillData;

    public int skillId
    {
        get { return Table.getParamByIndex(0); }
    }

    public int level
    {
        get { return skillData.level; }
    }

    public SkillData skillData
    {
        get
        {
            NetBuffer buffer;
            // Null when no key-2 entry exists, in which case reading level dereferences null.
            if (mSkillData == null && item_data_ != null && item_data_.customDatas.TryGetValue(2, out buffer))
            {
                object obj = null;
                hcore.Serializer.Load(new NetInStream(buffer), hcore.Serializer.DataType.DT_Object, typeof(SkillData),
                    ref obj);
                mSkillData = (SkillData)obj;
            }
            return mSkillData;
        }
    }

    public override void update(ItemData data)
    {
        base.update(data);
        mSkillData = null;
    }
}
