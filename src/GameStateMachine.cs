/// <summary>
/// Five states, Walk (0), Menu, Elevator, Clip and Exit (4).
/// </summary>
public enum GameStateMachine
{
	Walk,
	Menu,
	Elevator,
	Clip,
	Exit
}
