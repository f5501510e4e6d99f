/*
 * Furniture item that lazily deserializes per-item custom data buffers from item_data_.customDatas
 * with hcore.Serializer. Each decoded object is cached in a field. update clears those caches so
 * the next read decodes the new data.
 */
using hcore;

public class ItemFitment : Item
{
    private Table_Fitment mTableFitment;
    private FitmentItemData mFitmentData;
    private PictureFitmentItemData mPictureFitmentData;
    private ColorFitmentItemData mColorFitmentData;

    public int fitmentId
    {
        get { return Table.Id; }
    }

    public Table_Fitment TableFitment
    {
        get
        {
            // The table row is looked up by the item's table Id on first access and kept, and
            // update does not reset it.
            if (mTableFitment == null)
                mTableFitment = Table_Fitment.getById(fitmentId);
            return mTableFitment;
        }
    }

    public FitmentItemData fitmentData
    {
        get
        {
            // Unlike the other two data getters, this one never returns null. It uses custom-data
            // key 1 and falls back to an empty FitmentItemData. It also does not check item_data_
            // for null first.
            if (mFitmentData == null)
            {
                NetBuffer buffer;
                if (item_data_.customDatas.TryGetValue(1, out buffer))
                {
                    object obj = null;
                    hcore.Serializer.Load(new NetInStream(buffer), hcore.Serializer.DataType.DT_Object,
                        typeof(FitmentItemData), ref obj);
                    mFitmentData = (FitmentItemData)obj;
                }
                else
                    mFitmentData = new FitmentItemData();
            }
            return mFitmentData;
        }
    }

    public PictureFitmentItemData pictureFitmentData
    {
        get
        {
            NetBuffer buffer;
            // Returns null when item_data_ is missing or has no FITMENT_PICTURE entry. While the
            // result is null, each read repeats the lookup.
            if (mPictureFitmentData == null && item_data_ != null &&
                item_data_.customDatas.TryGetValue((int) ItemCustomType.FITMENT_PICTURE, out buffer))
            {
                object obj = null;
                hcore.Serializer.Load(new NetInStream(buffer), hcore.Serializer.DataType.DT_Object,
                    typeof(PictureFitmentItemData), ref obj);
                mPictureFitmentData = (PictureFitmentItemData)obj;
            }
            return mPictureFitmentData;
        }
    }

    public ColorFitmentItemData colorFitmentData
    {
        get
        {
            NetBuffer buffer;
            // Same lazy, nullable pattern as pictureFitmentData, keyed by FITMENT_COLOR.
            if (mColorFitmentData == null && item_data_ != null &&
                item_data_.customDatas.TryGetValue((int) ItemCustomType.FITMENT_COLOR, out buffer))
            {
                object obj = null;
                hcore.Serializer.Load(new NetInStream(buffer), hcore.Serializer.DataType.DT_Object,
                    typeof(ColorFitmentItemData), ref obj);
                mColorFitmentData = (ColorFitmentItemData)obj;
            }
            return mColorFitmentData;
        }
    }

    /// <summary>
    /// Runs base.update before dropping the three decoded objects, so later reads decode again from
    /// the updated item data.
    /// </summary>
    public override void update(ItemData data)
    {
        base.update(data);
        mFitmentData = null;
        mPictureFitmentData = null;
        mColorFitmentData = null;
    }
}
