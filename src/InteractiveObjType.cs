/// <summary>
/// Normal is set to 0; Group and Children follow as 1 and 2.
/// </summary>
public enum InteractiveObjType
{
	Normal = 0,
	Group,
	Children
}
