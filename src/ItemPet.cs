/*
 * Pet item whose name, level and death state come from PetData, which is decoded lazily from
 * custom-data key 11. The decoded object is cached until update clears it.
 */
using hcore;

public class ItemPet : Item
{
    private PetData mPetData;

    public int petId
    {
        get { return Table.Id; }
    }

    public string Name
    {
        // A non-empty pet name from the decoded data wins. Otherwise the table's name is used.
        get { return !string.IsNullOrEmpty(petData.name) ? petData.name : Table.Name; }
    }

    public int level
    {
        // The attribute packet is reloaded from petData.attrData on every read; nothing is cached.
        get { return Packet.LoadPacket(petData.attrData).Get<int>((int)AttributeType.Level); }
    }

    public bool die
    {
        get
        {
            byte v = 0;
            // True only when the Die attribute is present and equals 1. A missing attribute reads
            // as alive.
            return Packet.LoadPacket(petData.attrData).Get<byte>((int)AttributeType.Die, ref v) && v == 1;
        }
    }

    public PetData petData
    {
        get
        {
            NetBuffer buffer;
            // Returns null when there is no item data or no key-11 entry, and retries the lookup
            // on later reads.
            if (mPetData == null && item_data_ != null && item_data_.customDatas.TryGetValue(11, out buffer))
            {
                object obj = null;
                hcore.Serializer.Load(new NetInStream(buffer), hcore.Serializer.DataType.DT_Object, typeof(PetData),
                    ref obj);
                mPetData = (PetData)obj;
            }
            return mPetData;
        }
    }

    public override void update(ItemData data)
    {
        base.update(data);
        mPetData = null;
    }
}
