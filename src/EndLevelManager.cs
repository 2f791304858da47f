/*
 * Runs the results screen after a level. Start reads saved experience, three arrival flags and the
 * level state from LoadLevelInfo, staggers the tweens of each flagged object one second apart, and
 * shows the one banner that matches the state. Update counts totalTauriTime down and lets a touch
 * skip to the end, then opens the buttons panel and parks the counter at -10. The TauriArrived
 * handlers play hit effects, and SetStatsScreen swaps in the stats panel, whose upgrade buttons
 * spend experience stored in PlayerPrefs.
 */
using UnityEngine;

public class EndLevelManager : MonoBehaviour
{
	public Transform center_0;
	public Transform center_1;
	public Transform center_2;
	public ParticleSystem hitParticles_0;
	public ParticleSystem hitParticles_1;
	public ParticleSystem hitParticles_2;
	public TestShake testShake;
	public GameObject extraXP_0;
	public GameObject extraXP_1;
	public GameObject extraXP_2;
	
	public GameObject tauri_0;
	public GameObject tauri_1;
	public GameObject tauri_2;
	
	private bool isTauri_0;
	private bool isTauri_1;
	private bool isTauri_2;
	
	/// <summary>
	/// Seconds left before the buttons panel opens; once it opens, Update sets this to -10 so the
	/// countdown block no longer runs.
	/// </summary>
	private float totalTauriTime;
	
	public GameObject buttonsPanel;
	public GameObject levelCleared;
	public GameObject levelFailed;
	public GameObject levelClearedReplicators;
	public GameObject levelClearedSurvival;
	private LoadLevelInfo.LevelState lvlState;
	public GameObject nextLevelButton;
	public GameObject statsPanel;
	public GameObject tauriPanel;
	
	public UIButton button_Plus_0;
	public UIButton button_Plus_1;
	public UIButton button_Plus_2;
	public UIButton button_Plus_3;
	
	public UILabel label_lvl_0;
	public UILabel label_lvl_1;
	public UILabel label_lvl_2;
	public UILabel label_lvl_3;
	
	public UILabel label_cost_0;
	public UILabel label_cost_1;
	public UILabel label_cost_2;
	public UILabel label_cost_3;
	
	public UILabel label_experience;
	
	public AudioSource impactScreen;
	
	private int currentExperience;
	
	
	private int level_health;
	private int level_shield;
	private int level_attack;
	private int level_defense;
	
	/// <summary>
	/// Set by each purchase handler so that Update_Stats rereads PlayerPrefs and redraws on its
	/// next call; it starts true so the first call fills the panel.
	/// </summary>
	private bool doUpdateStats = true;
	
	void Start () 
	{
		currentExperience = PlayerPrefs.GetInt("PlayerExperience", 0);
		
		
		isTauri_0 = LoadLevelInfo.GetTauri_0();
		isTauri_1 = LoadLevelInfo.GetTauri_1();
		isTauri_2 = LoadLevelInfo.GetTauri_2();
		
		lvlState = LoadLevelInfo.GetLvlState();
		
		totalTauriTime = 0f;
		
		// Each flagged object gets a delay one second later than the previous flagged one.
		// Example: with flags 0 and 2 set, the delays are 1 and 2, and after the extra half second
		// the countdown is 2.5.
		if (isTauri_0 == true)
		{
			totalTauriTime += 1f;
			tauri_0.SetActiveRecursively(true);
			tauri_0.GetComponent<TweenPosition>().delay = totalTauriTime;
			tauri_0.GetComponent<TweenScale>().delay = totalTauriTime;
		}
		
		if (isTauri_1 == true)
		{
			totalTauriTime += 1f;
			tauri_1.SetActiveRecursively(true);
			tauri_1.GetComponent<TweenPosition>().delay = totalTauriTime;
			tauri_1.GetComponent<TweenScale>().delay = totalTauriTime;
		}
		
		if (isTauri_2 == true)
		{
			totalTauriTime += 1f;
			tauri_2.SetActiveRecursively(true);
			tauri_2.GetComponent<TweenPosition>().delay = totalTauriTime;
			tauri_2.GetComponent<TweenScale>().delay = totalTauriTime;
		}
		
		// With no flags set the countdown stays 0, so the first Update opens the buttons panel at
		// once.
		if (totalTauriTime > 0f)
		{
			totalTauriTime += 0.5f;
		}
		
		
		//Difficulty Level ID for handling level status.
		if (lvlState == LoadLevelInfo.LevelState.Failed)
		{
			levelCleared.SetActiveRecursively (false);
			levelFailed.SetActiveRecursively (true);
			levelClearedReplicators.SetActiveRecursively (false);
			levelClearedSurvival.SetActiveRecursively (false);
			
		}
		else
			if (lvlState == LoadLevelInfo.LevelState.Win)
			{
				levelCleared.SetActiveRecursively (true);
				levelFailed.SetActiveRecursively (false);
				levelClearedReplicators.SetActiveRecursively (false);
				levelClearedSurvival.SetActiveRecursively (false);
			}
			else
				if (lvlState == LoadLevelInfo.LevelState.Replicators)
				{
					levelClearedReplicators.SetActiveRecursively (true);
					levelCleared.SetActiveRecursively (false);
					levelFailed.SetActiveRecursively (false);
					levelClearedSurvival.SetActiveRecursively (false);
				}
				else if (lvlState == LoadLevelInfo.LevelState.Survival)
				{
					levelClearedReplicators.SetActiveRecursively (false);
					levelCleared.SetActiveRecursively (false);
					levelFailed.SetActiveRecursively (false);
					levelClearedSurvival.SetActiveRecursively (true);
				}
		
		//Next button stuff
		int maxLevelID = PlayerPrefs.GetInt("DiffLevelID", 0);
		int playedLevelID = LoadLevelInfo.GetLvlID();
		// The next-level button is hidden when the played level is the highest unlocked ID or the
		// mode is survival. Its collider is switched off as well, and that component flag is not
		// changed when objects are reactivated.
		if (playedLevelID == maxLevelID || lvlState == LoadLevelInfo.LevelState.Survival)
		{
			nextLevelButton.SetActiveRecursively (false);
			nextLevelButton.collider.enabled = false;
		}
		
		statsPanel.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs only while the countdown is pending; the -10 sentinel keeps it from firing again.
		if (totalTauriTime >= 0f)
		{
			for (int i = 0; i < TouchControl2.k_NUM_FINGERS; i++)
			{
				if (TouchControl2.fingers[i] == null)
					continue;
			
				// A touch start forces every flagged object's tweens to their end and zeroes the
				// countdown. The subtraction below then makes it non-positive, so the panel opens
				// in this same frame.
				if (TouchControl2.fingers[i].phase == TouchPhase.Began)
				{
					totalTauriTime = 0f;
					
					if (isTauri_0 == true)
					{
						tauri_0.GetComponent<TweenPosition>().tweenFactor = 1f;
						tauri_0.GetComponent<TweenScale>().tweenFactor = 1f;
						
						tauri_0.GetComponent<TweenPosition>().ForceStart();
						tauri_0.GetComponent<TweenScale>().ForceStart();
					}
					
					if (isTauri_1 == true)
					{
						tauri_1.GetComponent<TweenPosition>().tweenFactor = 1f;
						tauri_1.GetComponent<TweenScale>().tweenFactor = 1f;
						
						tauri_1.GetComponent<TweenPosition>().ForceStart();
						tauri_1.GetComponent<TweenScale>().ForceStart();
					}
					
					if (isTauri_2 == true)
					{
						tauri_2.GetComponent<TweenPosition>().tweenFactor = 1f;
						tauri_2.GetComponent<TweenScale>().tweenFactor = 1f;
						
						tauri_2.GetComponent<TweenPosition>().ForceStart();
						tauri_2.GetComponent<TweenScale>().ForceStart();
					}
					
				}
					
			}
			
			
			totalTauriTime -= Time.deltaTime;
			
			if (totalTauriTime <= 0f)
			{
				//Next button stuff
				int maxLevelID = PlayerPrefs.GetInt("DiffLevelID", 0);
				int playedLevelID = LoadLevelInfo.GetLvlID();
				buttonsPanel.SetActiveRecursively(true);
				// Opening buttonsPanel reactivates its children, so the next-level button has to
				// be hidden again under the same rule used in Start.
				if (playedLevelID == maxLevelID || lvlState == LoadLevelInfo.LevelState.Survival)
				{
					nextLevelButton.SetActiveRecursively (false);
				}
				
				totalTauriTime = -10f;
			}
		}
		
		
		// The stats panel refreshes only while it is active, and Update_Stats itself does work
		// only when doUpdateStats is set.
		if (statsPanel.active)
		{
			Update_Stats();
		}
	}
	
	public void TauriArrived_0()
	{
		// Moves the particles to the target's centre with z forced to -1 before playing them, then
		// shakes, shows the extra-XP object and plays the impact sound. The other two handlers do
		// the same for their own index.
		Vector3 centerAux = center_0.position;
		centerAux.z = -1.0f;
		hitParticles_0.transform.position = centerAux;
		hitParticles_0.Play();
		testShake.DoShake();
		//Increase extra xp stars
		extraXP_0.SetActiveRecursively(true);
		impactScreen.Play();
	}
	
	public void TauriArrived_1()
	{
		Vector3 centerAux = center_1.position;
		centerAux.z = -1.0f;
		hitParticles_1.transform.position = centerAux;
		hitParticles_1.Play();
		testShake.DoShake();
		//Increase extra xp stars
		extraXP_1.SetActiveRecursively(true);
		impactScreen.Play();
	}
	
	public void TauriArrived_2()
	{
		Vector3 centerAux = center_2.position;
		centerAux.z = -1.0f;
		hitParticles_2.transform.position = centerAux;
		hitParticles_2.Play();
		testShake.DoShake();
		//Increase extra xp stars
		extraXP_2.SetActiveRecursively(true);
		impactScreen.Play();
	}
	
	public void ButtonHome()
	{
		// Survival exits straight to the main menu scene; other modes return to level selection
		// through LoadLevelInfo.
		if (lvlState == LoadLevelInfo.LevelState.Survival)
		{
			Application.LoadLevel("MainMenu");
		}
		else
		{
			LoadLevelInfo.LoadNewLevel("SelectLevel");
		}
	}
	
	public void ButtonRetry()
	{
		LoadLevelInfo.LoadPlayableLevel();
	}
	
	public void NextLevel()
	{
		//Scene to load
		//Replicator missions -> locationID = 3, 9, 15
		int currentLevelID = LoadLevelInfo.GetLvlID();
		currentLevelID += 1;
		// The next ID modulo 6 picks the scene: 3 loads replicators, 5 always loads test3, and
		// other values pick test3 or test4 at random, since Random.Range(0,2) gives 0 or 1.
		// Example: ID 4 becomes 5, 5 % 6 = 5, so test3 loads.
		int currentLevelIDMod = (currentLevelID)%6;
		
		if (currentLevelIDMod == 3)
		{
			LoadLevelInfo.SetPlayableLevel ("replicators",currentLevelID);
			LoadLevelInfo.LoadPlayableLevel();
		}
		else
		{
			int rndSceneSelector = Random.Range(0,2);
			if (currentLevelIDMod == 5 || rndSceneSelector == 0)
			{
				LoadLevelInfo.SetPlayableLevel ("test3",currentLevelID);
				LoadLevelInfo.LoadPlayableLevel();
			}
			else
			{
				LoadLevelInfo.SetPlayableLevel ("test4",currentLevelID);
				LoadLevelInfo.LoadPlayableLevel();
			}
		}
		
	}
	
	public void SetStatsScreen()
	{
		// Hides every banner and the arrival panel so that only the stats panel shows; Update then
		// starts calling Update_Stats.
		statsPanel.SetActiveRecursively (true);
		levelClearedReplicators.SetActiveRecursively (false);
		levelCleared.SetActiveRecursively (false);
		levelFailed.SetActiveRecursively (false);
		tauriPanel.SetActiveRecursively (false);
		levelClearedSurvival.SetActiveRecursively (false);
	}
	
	public void Update_Stats ()
	{
		if (doUpdateStats == true)
		{
			doUpdateStats = false;
			currentExperience = PlayerPrefs.GetInt("PlayerExperience", 0);
			// The level keys default to 1 and must match the exact spelling, including case, that
			// the purchase handlers write.
			level_health = PlayerPrefs.GetInt("PlayerExperience_Health", 1);
			level_shield = PlayerPrefs.GetInt("PlayerExperience_shield", 1);
			level_attack = PlayerPrefs.GetInt("PlayerExperience_attack", 1);
			level_defense = PlayerPrefs.GetInt("PlayerExperience_defense", 1);
			
			// A stat's upgrade costs 100 XP times its current level, and its button is switched
			// off when that cost exceeds the experience. Example: level 3 with 250 XP costs 300,
			// so the button is disabled. This method only turns buttons off.
			if (level_health * 100 > currentExperience)
			{
				button_Plus_0.isEnabled = false;
			}
		
			if (level_shield * 100 > currentExperience)
			{
				button_Plus_1.isEnabled = false;
			}
		
			if (level_attack * 100 > currentExperience)
			{
				button_Plus_2.isEnabled = false;
			}
		
			if (level_defense * 100 > currentExperience)
			{
				button_Plus_3.isEnabled = false;
			}
			
			
			label_lvl_0.text = "Level "+level_health;
			label_lvl_1.text = "Level "+level_shield;
			label_lvl_2.text = "Level "+level_attack;
			label_lvl_3.text = "Level "+level_defense;

			label_cost_0.text = "-"+(level_health * 100)+"XP";
			label_cost_1.text = "-"+(level_shield * 100)+"XP";
			label_cost_2.text = "-"+(level_attack * 100)+"XP";
			label_cost_3.text = "-"+(level_defense * 100)+"XP";

			label_experience.text = ""+currentExperience;
		}
	}
	
	public void Button_Plus_0()
	{
		doUpdateStats = true;
		// The cost is taken at the level before the increment, so level 2 costs 200 XP and becomes
		// 3. Both values are saved at once, and Update_Stats later rereads them from PlayerPrefs
		// rather than using these fields.
		currentExperience -= (level_health * 100);
		level_health += 1;
		PlayerPrefs.SetInt("PlayerExperience", currentExperience);
		PlayerPrefs.SetInt("PlayerExperience_Health", level_health);
		PlayerPrefs.Save();
	}
	
	public void Button_Plus_1()
	{
		doUpdateStats = true;
		currentExperience -= (level_shield * 100);
		level_shield += 1;
		PlayerPrefs.SetInt("PlayerExperience", currentExperience);
		PlayerPrefs.SetInt("PlayerExperience_shield", level_shield);
		PlayerPrefs.Save();
	}
	
	public void Button_Plus_2()
	{
		doUpdateStats = true;
		currentExperience -= (level_attack * 100);
		level_attack += 1;
		PlayerPrefs.SetInt("PlayerExperience", currentExperience);
		PlayerPrefs.SetInt("PlayerExperience_attack", level_attack);
		PlayerPrefs.Save();
	}
	
	public void Button_Plus_3()
	{
		doUpdateStats = true;
		currentExperience -= (level_defense * 100);
		level_defense += 1;
		PlayerPrefs.SetInt("PlayerExperience", currentExperience);
		PlayerPrefs.SetInt("PlayerExperience_defense", level_defense);
		PlayerPrefs.Save();
	}
}
