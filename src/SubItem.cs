/// <summary>
/// Holds a title and a description as two plain strings, with no behaviour.
/// </summary>
public class SubItem
{
	public string title;
	public string description;
}
