using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour {
	
	public GameObject creditsPanel;
	
	// Use this for initialization
	void Awake () 
	{	
		// The credits panel starts hidden. Only StartCredits shows it.
		creditsPanel.SetActiveRecursively(false);
	}
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{		
	}
	
	public void StartPress() 
	{
		StartCoroutine("LoadSelectLevel");
	}
	
	/// <summary>
	/// Loads the level selection scene without blocking. The log line runs after the load
	/// completes.
	/// </summary>
	public IEnumerator LoadSelectLevel()
	{
		// Call Application.LoadLevel("your level name") asynchronously
	    AsyncOperation async = Application.LoadLevelAsync("SelectLevel");
	    yield return async;
	 
	    Debug.Log("Loading complete");
	}
	
	public void StartSurvivalMode() 
	{
		// The order matters. The state and the stored level must be set before LoadPlayableLevel
		// copies them into the current slots.
		LoadLevelInfo.SetLvlState(LoadLevelInfo.LevelState.Survival);
		LoadLevelInfo.SetPlayableLevel("test3", 0);	
		LoadLevelInfo.LoadPlayableLevel();
	}
	
	
	
	public void StartCredits()
	{
		creditsPanel.SetActiveRecursively(true);
	}
	
	public void EndCredits()
	{
		creditsPanel.SetActiveRecursively(false);
	}

	public void GotoOptions()
	{
        Application.LoadLevel("options_menu");
	}

	public IEnumerator LoadSpecialMenu()
	{
		// Call Application.LoadLevel("your level name") asynchronously
	    AsyncOperation async = Application.LoadLevelAsync("SpecialMenu");
	    yield return async;
	}
}
