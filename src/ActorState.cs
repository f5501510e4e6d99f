/// <summary>
/// Actor states: NULL is -1, then IDLE 0, MOVE 1, INTERACT 2.
/// </summary>
public enum ActorState
{
	NULL = -1,
	IDLE = 0,
	MOVE,
	INTERACT
};
