/*
 * A level card. When it is clicked while enabled and unlocked, it marks the level state as Failed
 * and loads the scene chosen by levelType: 0 gives test3, 5 gives replicators, and any other value
 * gives test4, with levelID passed along.
 */
using UnityEngine;

public class SelectLevelObject : MonoBehaviour
{
	public GameObject target;
	
	public int levelID = -1;
	public UILabel title;
	public UILabel secondTitle;
	public UILabel description;
	
	public GameObject mark_finished;
	public GameObject mark_current;
	public GameObject mark_locked;
	
	public bool isLocked;
	
	public int levelType;
	bool isLoadingLevel;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void OnClick()
	{
		if (enabled && !isLocked && !isLoadingLevel)
		{
			Debug.Log("SET LEVEL ID "+levelID);
			LoadLevelInfo.SetLvlState(LoadLevelInfo.LevelState.Failed);
						
			//Scene to load
			if (levelType == 0)
			{
				LoadLevelInfo.SetPlayableLevel ("test3",levelID);
				LoadLevelInfo.LoadPlayableLevel();
			}
			else if(levelType == 5)
			{
				LoadLevelInfo.SetPlayableLevel ("replicators",levelID);
				LoadLevelInfo.LoadPlayableLevel();
			}
			else
			{
				LoadLevelInfo.SetPlayableLevel ("test4",levelID);
				LoadLevelInfo.LoadPlayableLevel();
			}
		}
	}
}
