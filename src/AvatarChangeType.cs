	/// <summary>
	/// 换装类型
	/// </summary>
public enum AvatarChangeType
{
	AvatarChangeType_Cloth = 0,//换装类型:衣服
	/// <summary>
	/// Gets the value 1 by implicit increment from the Cloth entry.
	/// </summary>
	AvatarChangeType_Fly,	//换装类型:贴图
};
