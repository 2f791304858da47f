/// <summary>
/// One answer of a Question: a title string and a boolean named statement.
/// </summary>
public class Answer
{
	public string title;
	public bool statement;
}
