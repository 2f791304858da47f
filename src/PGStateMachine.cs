/// <summary>
/// Two states, Wait (value 0) and Drag (value 1).
/// </summary>
public enum PGStateMachine
{
	Wait,
	Drag
}
