/*
 * Loads an item database with the key "US" at start. LaunchVideo downloads text from url and opens
 * that text as a link.
 */
using UnityEngine;
using System.Collections;

public class Prueba : MonoBehaviour {
	
	ItemsDataBase itemsDataBase;

	public string url = "http://203.0.113.10:8081/teaser_url.txt";
	// Use this for initialization
	void Start ()
	{

		itemsDataBase = new ItemsDataBase();

		itemsDataBase.LoadFromFile("US");
	}
	 IEnumerator LaunchVideo()
	{
		WWW www = new WWW(url);
		yield return www;

		Application.OpenURL(www.text);
	}
}
