/*
 * Loads the Questions text resource as XML and builds a dictionary of questions keyed by their
 * question_id attribute, each holding its answers in document order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class QuestionsDataBase
{
	private Dictionary<string,Question> questions = new Dictionary<string, Question>();
	
	public QuestionsDataBase() {}
	
	public Dictionary<string,Question> Questions
	{
		get{return questions;}
	}
	
	public void LoadFromFile()
	{
		TextAsset binAsset = Resources.Load("Questions") as TextAsset;
		
		string newText = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(binAsset.text));

		XmlDocument objXmldoc = new XmlDocument();
		// With no resolver set, external DTDs and entities are not fetched.
		objXmldoc.XmlResolver = null;
		objXmldoc.LoadXml(newText);
		XmlNodeList xnl = objXmldoc.GetElementsByTagName("questionlist");
		// Only question elements under the first questionlist element are read.
		XmlNodeList nodosP = ((XmlElement)xnl[0]).GetElementsByTagName("question");
		
		foreach (XmlNode nodo in nodosP) {
			Question q = new Question();
			
			q.id = nodo.Attributes["question_id"].InnerText;
			q.title = nodo.Attributes["title"].InnerText;
			q.answers = new List<Answer>();
			XmlNodeList aNodes = nodo.SelectNodes("answer");
			foreach (XmlNode aNode in aNodes) {
				Answer answer = new Answer();
				answer.title = aNode.Attributes["title"].InnerText;
				// Convert.ToBoolean accepts only true or false, in any letter case, and throws a
				// FormatException otherwise.
				answer.statement = Convert.ToBoolean(aNode.Attributes["statement"].InnerText);
				
				q.answers.Add(answer);
			}
			
			// When IDs repeat, the first question is kept and later ones are dropped.
			if (!questions.ContainsKey(q.id)) {
				questions.Add(q.id, q);
			}
		}
	}
}
