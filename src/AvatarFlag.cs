/// <summary>
///换装带来的影响需要一个标识 
/// </summary>
public enum AvatarFlag
{
	/// <summary>
	/// Value 1, the lowest bit; this is the only flag declared.
	/// </summary>
	Fly = 0x1,
}
