using UnityEngine;
using System.Collections;

public class loadSceneMinigolf : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{	
	}
	
	/// <summary>
	/// Shows the loading panel, then loads the golf scene asynchronously.
	/// </summary>
	IEnumerator Start() 
	{
		Instantiate(Resources.Load("LoadingPanelPre")); 
		AsyncOperation async = Application.LoadLevelAsync("GolfMinigame");
		yield return async;
	}
}
