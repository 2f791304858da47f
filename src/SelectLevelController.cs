/*
 * Builds the level-selection strip. Awake reads the highest unlocked ID and picks a reference
 * height and width from the screen size. Start widens the clip panel to that width, creates one
 * card per ID from the unlocked ID minus 15 up to one past it, fills each card through
 * SetGridElement, and shifts the grid left.
 */
using UnityEngine;

public class SelectLevelController : MonoBehaviour
{
	public UIPanel clipPanel;
	public GameObject gridArea;
	public GameObject gridPrefab;
	public int currentLevelID = 199;
	public int finalLevelID = 200;
	public int currentExperience;
	public UIRoot rootCamera;
	
	private float screenWidth;
	
	void Awake()
	{
		currentExperience = PlayerPrefs.GetInt("PlayerExperience", 0);
		int currentUnlock = PlayerPrefs.GetInt("DiffLevelID", 0);
		finalLevelID = currentUnlock;
		
		screenWidth = Screen.width;
		float remainder = Screen.height % 768;
		float remainder2 = Screen.height % 640;
		rootCamera.manualHeight = Screen.height;
		
		// A height that is a multiple of 768 uses 768 by 1024. A multiple of 640 uses 640 by 1136
		// when the width is exactly 1136, and 640 by 960 otherwise. Any other size keeps the real
		// height and width. Example: height 1536 gives 768.
		if (remainder == 0)
		{
			rootCamera.manualHeight = 768;
			screenWidth = 1024f;
		}
		else
			if (remainder2 == 0 && Screen.width == 1136)
			{
				rootCamera.manualHeight = 640;
				screenWidth = 1136f;
			}
			else if (remainder2 == 0)
			{
				rootCamera.manualHeight = 640;
				screenWidth = 960f;
			}
		
		
	}
	
	// Use this for initialization
	void Start ()
	{
		Vector4 newRange = clipPanel.clipRange;
		newRange.z = screenWidth;
		clipPanel.clipRange = newRange;
		
		float numbershown = 0f;
		
		for (int i = finalLevelID - 15; i <= finalLevelID + 1; i++)
		{
			if (i >= 0)
			{
				GameObject go = NGUITools.AddChild(gridArea, gridPrefab);
				SelectLevelObject slo = go.GetComponent<SelectLevelObject>();
				SetGridElement(slo, i);
				numbershown++;
			}
		}
		
		float totalElementWidth = 320f * numbershown;
		// Each card counts as 320 units wide. Example: unlocked ID 2 shows IDs 0 to 3, which is 4
		// cards, and with width 1024 the grid moves to x = -(1280 - 160 - 512) = -608.
		float localAdjustX = totalElementWidth - 160f - (screenWidth * 0.5f);
		
		Vector3 currentPos = gridArea.transform.localPosition;
		currentPos.x = -localAdjustX;
		gridArea.transform.localPosition = currentPos;
	}
	
	private void SetGridElement(SelectLevelObject newElement, int elID)
	{
		// The text depends on the ID modulo 6: 3 is a bonus mission, 5 is a boss, and only ID 0 is
		// the tutorial.
		int secondary_id = elID % 6;
		
		if (elID == 0)
		{
			newElement.title.text = "Tutorial";
			newElement.secondTitle.text = "Tutorial";
			newElement.description.text = "Learn combat skills!";
		}
		else if (secondary_id == 3)
		{
			newElement.title.text = "Bonus Mission!";
			newElement.secondTitle.text = "";
			newElement.description.text = "Replicators are coming through the stargate, defeat them with the machine gun!";
			newElement.levelType = 5;
		}
		else if (secondary_id == 5)
		{
			newElement.title.text = "Boss combat";
			newElement.secondTitle.text = "";
			newElement.description.text = "A Goa'uld is coming, defeat him!";
		}
		else
		{
			// Maps remainders 0, 1, 2 and 4 to 1, 1, 2 and 3 enemies. Example: ID 8 gives 8 % 6 =
			// 2, and 2/2 + 1 = 2.
			int local_diff_id = secondary_id/2 + 1;
			newElement.title.text = "Rank "+elID;
			if (local_diff_id == 1)
			{
				newElement.secondTitle.text = "Defeat one enemy!";
				newElement.description.text = "A Jaffa is entering through the door";
			}
			else
			{
				newElement.secondTitle.text = "Defeat "+local_diff_id+" enemies!";
				newElement.description.text = "Enemies are entering through the door";
			}
		}
		
		newElement.isLocked = false;
		
		// IDs below the unlocked one are finished and the unlocked one is current. Only the ID one
		// past it, which is the last card built, is locked.
		if (elID < finalLevelID)
		{
			newElement.levelID = elID;
			
			newElement.mark_finished.active = true;
			newElement.mark_current.active = false;
			newElement.mark_locked.active = false;
		}
		else if (elID == finalLevelID)
		{
			newElement.levelID = elID;
			
			newElement.mark_finished.active = false;
			newElement.mark_current.active = true;
			newElement.mark_locked.active = false;
		}
		else
		{
			newElement.isLocked = true;
			
			newElement.mark_finished.active = false;
			newElement.mark_locked.active = true;
			newElement.mark_current.active = false;
		}
		
		newElement.levelID = elID;
		
		// Remainders 5 and 0 leave levelType unchanged. Other non-bonus levels pick 0 or 1 at
		// random, and SelectLevelObject maps that value to a scene.
		if (secondary_id == 3)
		{
			newElement.levelType = 5;
		} 
		else if (secondary_id != 5 && secondary_id != 0)
		{
			newElement.levelType = Random.Range(0,2);
		}
	}
	
	// Update is called once per frame
	void Update () {}
	
	public void ReturnMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
	
	public void StartSurvivalMode()
	{
		LoadLevelInfo.SetLvlState(LoadLevelInfo.LevelState.Survival);
		LoadLevelInfo.SetPlayableLevel("test3",0);
		LoadLevelInfo.LoadPlayableLevel();
	}
}
