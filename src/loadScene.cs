/*
 * Shows a loading panel from Resources, then loads the level asynchronously, yielding until
 * loading finishes.
 */
using UnityEngine;
using System.Collections;

public class loadScene : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{	
	}
	
	IEnumerator Start() 
	{
		GameObject loadingPanel = (GameObject)Instantiate(Resources.Load("LoadingPaneliPhonePre")); 
		AsyncOperation async = Application.LoadLevelAsync("Level28");
		yield return async;
	}
}
