/// <summary>
/// Block is 0, ParryDone 1, and the lowercase none 2.
/// </summary>
public enum PlayerLastStates
{
	Block = 0,
	ParryDone,
	none
}
