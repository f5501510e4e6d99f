/*
 * Parses client-side skill presentation rows into instances indexed by Id: icon and atlas names,
 * progress bar, camera animation, and effect, bullet, motion and sound ids. Lookups run the
 * registered load callbacks once and then read one static dictionary shared by all rows. Two fixed
 * three-slot arrays, NeedStopEffectId and BulletID, are filled from consecutive columns and read
 * through bounds-checked accessors. NameBoradHeightRefix is the only field parsed as a float.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class Table_SkillEffect:Table
{
	[TableMemberAttribute(0, true, false)]
	public int Id;
	[TableMemberAttribute(2, false, false)]
	public bool IsShowSkillName;
	[TableMemberAttribute(3, false, false)]
	public string SkillIcon;
	[TableMemberAttribute(4, false, false)]
	public string SkillIconAtlas;
	[TableMemberAttribute(5, false, false)]
	public string ProgressBar;
	/// <summary>
	/// Filled from columns 6 to 8; blank cells leave 0 in that slot.
	/// </summary>
	public int[] NeedStopEffectId=new int[3];
	[TableMemberAttribute(9, false, false)]
	public float NameBoradHeightRefix;
	[TableMemberAttribute(10, false, false)]
	public int NameBoradNormalTime;
	[TableMemberAttribute(11, false, false)]
	public string CameraAnimName;
	/// <summary>
	/// Filled from columns 12 to 14; column 11, between the two arrays, holds CameraAnimName.
	/// </summary>
	public int[] BulletID=new int[3];
	[TableMemberAttribute(15, false, false)]
	public int LightningChainEffectId;
	[TableMemberAttribute(16, false, false)]
	public int DynaRangEffectId;
	[TableMemberAttribute(17, false, false)]
	public int StartMotionId;
	[TableMemberAttribute(18, false, false)]
	public int RangeEffectId;
	[TableMemberAttribute(19, false, false)]
	public int RangeEffectTarget;
	[TableMemberAttribute(20, false, false)]
	public int ClientHitIndex;
	[TableMemberAttribute(21, false, false)]
	public int SpecialHitEffectId;
	[TableMemberAttribute(22, false, false)]
	public int SpecialHitSoundId;

    static Dictionary<int, Table_SkillEffect> m_IdMap = new Dictionary<int, Table_SkillEffect>();
	private static LoadFileCallback m_LoadFileCallback;

    public void Load(List<string> columns)
    {
		try
		{
			if(columns[0] != "")
			{
				Id = int.Parse(columns[0]);
			}
			if(columns[2] != "")
			{
				IsShowSkillName = int.Parse(columns[2])==1;
			}
			// These three string fields are stored without any empty check.
			SkillIcon = (columns[3]);
			SkillIconAtlas = (columns[4]);
			ProgressBar = (columns[5]);
			if(columns[6] != "")
			{
				NeedStopEffectId[0] = int.Parse(columns[6]);
			}
			if(columns[7] != "")
			{
				NeedStopEffectId[1] = int.Parse(columns[7]);
			}
			if(columns[8] != "")
			{
				NeedStopEffectId[2] = int.Parse(columns[8]);
			}
			if(columns[9] != "")
			{
				// float.Parse uses the current culture's number format; a value it rejects throws,
				// and the row is then not added.
				NameBoradHeightRefix = float.Parse(columns[9]);
			}
			if(columns[10] != "")
			{
				NameBoradNormalTime = int.Parse(columns[10]);
			}
			CameraAnimName = (columns[11]);
			if(columns[12] != "")
			{
				BulletID[0] = int.Parse(columns[12]);
			}
			if(columns[13] != "")
			{
				BulletID[1] = int.Parse(columns[13]);
			}
			if(columns[14] != "")
			{
				BulletID[2] = int.Parse(columns[14]);
			}
			if(columns[15] != "")
			{
				LightningChainEffectId = int.Parse(columns[15]);
			}
			if(columns[16] != "")
			{
				DynaRangEffectId = int.Parse(columns[16]);
			}
			if(columns[17] != "")
			{
				StartMotionId = int.Parse(columns[17]);
			}
			if(columns[18] != "")
			{
				RangeEffectId = int.Parse(columns[18]);
			}
			if(columns[19] != "")
			{
				RangeEffectTarget = int.Parse(columns[19]);
			}
			if(columns[20] != "")
			{
				ClientHitIndex = int.Parse(columns[20]);
			}
			if(columns[21] != "")
			{
				SpecialHitEffectId = int.Parse(columns[21]);
			}
			if(columns[22] != "")
			{
				SpecialHitSoundId = int.Parse(columns[22]);
			}
			// Adding after all parses means a partly filled instance is never indexed.
			m_IdMap.Add(Id, this);
		}
		catch(Exception e)
		{
			// Id is still 0 in this message when column 0 was blank or failed.
			hcore.LogSystem<LogicLog>.Error("load ./ClientTables/SkillEffect.txt :" + Id +"failed!");
		}
        
    }
	private static bool m_Loaded = false;
    public static void SetLoaded()
    {
        m_Loaded = true;
    }

	public static void Clear()
	{
		m_IdMap.Clear();
	}
    public static Table_SkillEffect getById(int key)
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            // With no callback registered the flag stays false, so a callback registered later
            // still runs on the next lookup.
            m_LoadFileCallback();
        }
         Table_SkillEffect data;
        if (m_IdMap.TryGetValue(key, out data))
            return data;
        return null;
    }
    public static Dictionary<int, Table_SkillEffect> getIdMap()
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
        return m_IdMap;
    }
	public int GetBulletIDCount()
	{
		return 3;
	}
	public int getBulletIDByIndex(int idx)
	{
		// Any index outside 0 to 2 gives -1 rather than throwing.
		if(idx<0 || idx>=3)
			return -1;
		return BulletID[idx];
	}
	public int GetNeedStopEffectIdCount()
	{
		return 3;
	}
	public int getNeedStopEffectIdByIndex(int idx)
	{
		if(idx<0 || idx>=3)
			return -1;
		return NeedStopEffectId[idx];
	}

	/// <summary>
	/// Combining with a null field returns the given callback, so the first registration needs no
	/// special case.
	/// </summary>
	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		m_LoadFileCallback = (LoadFileCallback)System.Delegate.Combine(m_LoadFileCallback, callback);
	}
}
