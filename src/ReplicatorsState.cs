/// <summary>
/// Declares no named values, so default(ReplicatorsState) is the unnamed 0.
/// </summary>
public enum ReplicatorsState
{
}
