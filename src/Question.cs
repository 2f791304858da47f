/*
 * A quiz question: its id, its title text and its Answer list.
 */
using System.Collections.Generic;

public class Question
{
	public string id;
	public string title;
	public List<Answer> answers;
}
