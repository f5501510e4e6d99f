/*
 * Vehicle item whose id is its table row's first parameter. Its CarItemData is decoded lazily from
 * the COMM_VEHICLE custom-data entry and cached until update.
 */
using System.Collections.Generic;
using hcore;

public class ItemVehicle : Item
{
    private CarItemData mCarItemData;

    public int vehicleId
    {
        get { return Table.getParamByIndex(0); }
    }

    public CarItemData carData
    {
        get
        {
            NetBuffer buffer;
            // Null result is not cached, so the lookup repeats on each read until data appears.
            if (mCarItemData == null && item_data_ != null &&
                item_data_.customDatas.TryGetValue((int) ItemCustomType.COMM_VEHICLE, out buffer))
            {
                object obj = null;
                hcore.Serializer.Load(new NetInStream(buffer), hcore.Serializer.DataType.DT_Object,
                    typeof(CarItemData), ref obj);
                mCarItemData = (CarItemData)obj;
            }
            return mCarItemData;
        }
    }

    public override void update(ItemData data)
    {
        base.update(data);
        mCarItemData = null;
    }

    /// <summary>
    /// Decodes the same COMM_VEHICLE entry from a bare customDatas dictionary without an item
    /// instance. It returns null when the entry is missing and never caches.
    /// </summary>
    public static CarItemData GetCarData(Dictionary<int, NetBuffer> customDatas)
    {
        NetBuffer buffer;
        if (customDatas.TryGetValue((int) ItemCustomType.COMM_VEHICLE, out buffer))
        {
            object obj = null;
            hcore.Serializer.Load(new NetInStream(buffer), hcore.Serializer.DataType.DT_Object, typeof(CarItemData),
                ref obj);
            return (CarItemData)obj;
        }
        return null;
    }
}
