/// <summary>
/// Extended attribute ids from 100: Name 100, Sex 101, Race 102, StealthLevel 103.
/// </summary>
public enum AttributeExtType
{
	Name = 100,
	Sex,
	Race,
	StealthLevel,
}
