/// <summary>
/// Idle is set to 0; DodgeEndLeft and DodgeEndRight follow as 1 and 2.
/// </summary>
public enum PlayerLastEvents
{
	Idle = 0,
	DodgeEndLeft,
	DodgeEndRight
}
