/// <summary>
/// Two states: Inactive, set explicitly to 0, and Active, which follows as 1.
/// </summary>
public enum InteractiveObjState
{
	Inactive = 0,
	Active
}
