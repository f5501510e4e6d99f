/// <summary>
/// Attribute ids with gaps: CurHp 3, CurMp 4, CurSp 5, Level 8, MaxMp 9, Die 33.
/// </summary>
public enum AttributeType
{
	CurHp = 3,
	CurMp,
	CurSp,
	Level = 8,
	MaxMp,
	Die = 33,
}
