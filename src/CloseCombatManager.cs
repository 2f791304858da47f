/*
 * Runs one close-combat level. Awake reads the chosen level and the saved upgrades and resets the
 * static flags, and Start uses them to set both fighters' life, damage and shield charges. Update
 * then runs a per-frame state machine on combatState: entry cinematic, combat, break, QTE and
 * ribbon sequences, deaths, and the stats screen. Each fighter has a PlayMaker FSM and a
 * CloseCombatController; this class sends them named events and animation requests, and its public
 * methods resolve parries, hits, dodges, blocks and attack choice when called. EndGame writes
 * experience and unlock progress to PlayerPrefs and loads the EndLevel scene.
 */
using System;
using UnityEngine;

public class CloseCombatManager : MonoBehaviour {

	/// <summary>
	/// Name of the enemy FSM state in which an incoming attack can still be parried; CanParry
	/// compares the active state's name against it.
	/// </summary>
	private const string attack_basic_prep = "attack_basic_prep";

	[HideInInspector]
	public CombatState combatState;

	public GameObject enemyCharacter;
	public GameObject playerCharacter;

	/// <summary>
	/// The fighters' state machines. Combat flow is driven by sending them named events such as
	/// StartCombat, StartAgain and StopCombat.
	/// </summary>
	private PlayMakerFSM playerFSM;
	private PlayMakerFSM enemyFSM;
	private CloseCombatController playerController;
	private CloseCombatController enemyController;

	public GameObject motionBlurText;
	public GameObject lowDamageText;
	public GameObject attackText;

	/// <summary>
	/// Set by StartReturnAttack to open the counter-attack window. While it or dodgingTimeFast is
	/// true, a player hit on a non-vulnerable enemy stuns it instead of chipping 1 life. NewJaffa
	/// clears both.
	/// </summary>
	public static bool dodgingTime;
	public static bool dodgingTimeFast;

	/// <summary>
	/// Successful dodges and blocks since the last return attack or new enemy. AddAndCheck_Dodge
	/// triggers a return attack once their sum reaches 4.
	/// </summary>
	public static int counterDodges;
	public static int counterBlocks;

	public static float timeScale = 1.0f;
	public static float attackTimer = 1.0f;
   
	public UIFilledSprite playerLife;
	public UIFilledSprite enemyLife;

	public float maxLifePlayer;
	public float maxLifeEnemy;
   
	public float lifePlayer;
	public float lifeEnemy;

	public float enemyLevel;
	public float enemyDamage;

	public float playerLevel;
	public float playerDamage;

	/// <summary>
	/// Enemies still to fight after the current one. Awake sets levelType/2 + 1 and NewJaffa
	/// decrements before each fight, so the count is 0 during the last enemy. In survival it goes
	/// negative and drives enemyLevel.
	/// </summary>
	public int numJaffas = 2;
	
	public UIPanel panelInterface;

	public CameraController cameraController;
	
	public ParticleSystem hitParticles;
	public ParticleSystem hitLowParticles;
	public ParticleSystem hitLowExtraParticles;
   
	private Texture2D cameraFadeTexture;

	/// <summary>
	/// Remaining shield charges. Only SetPlayerParams sets it, at Start, so NewJaffa does not
	/// refill it between enemies. Successful blocks in EnemyDoDagame decrement it.
	/// </summary>
	private int numBlocksForPlayer;

	/// <summary>
	/// Limits the mid-fight break cinematic to one per enemy; NewJaffa clears it.
	/// </summary>
	public static bool breakDone;

	/// <summary>
	/// Resting positions captured in Start. Cinematics move the characters to the origin, and these
	/// values put them back for combat.
	/// </summary>
	private Vector3 enemyStartPos;
	private Vector3 playerStartPos;

	public Transform combatCenter;

	private Vector3 combatCenterPos = new Vector3();
	private Vector3 combatCenterAngle = new Vector3();
   
	public GameObject shieldON;
	public GameObject shieldOFF;

	public UILabel labelNumBlocks;

	public GameObject leftDodgeGUI;
	public GameObject rightDodgeGUI;

	/// <summary>
	/// Marks a special enemy attack. At 100, EnemyDoDagame uses the energy-attack rules, and both
	/// parries and the dodge return attack are blocked. At 2, parries are blocked. Start resets it
	/// to -1.
	/// </summary>
	public static int specialActive;

	public static int specialID;

	public GameObject GUI_QTE_0;
	public GameObject GUI_QTE_1;
	public GameObject GUI_QTE_2;

	public GameObject GUI_TAPTAP;
	public GameObject GUI_XP;
	public GameObject GUI_STATS;
	public GameObject GUI_BLACKBG;
	public GameObject GUI_YOUWIN;
	public GameObject GUI_YOULOSE;
	public GameObject GUI_TOUCH;
	public GameObject GUI_RIGHT_DODGE;
	public GameObject GUI_LEFT_DODGE;
	public GameObject GUI_BLOCK;

	public GameObject GUI_SWIPE;
	public GameObject GUI_SWIPELEFT;
	public GameObject GUI_SWIPERIGHT;

	public GameObject GUI_SWIPE_ATTACK;

	public ParticleSystem fireGhoaulParticles;
	public Transform fireGhoaulLeft;
	public Transform fireGhoaulCenter;
	public Transform fireGhoaulRight;

	public ParticleSystem suckingBallGhoaulParticle;

	public int levelID;
	public int levelType;
	public static bool IsBoss;
	public static bool IsArmored;

	public UnityRandom urand;

	//STATS
	public static int statsParried;
	public static int statsDodges;
	public static int statsBlocks;
	public static int statsLevel;
	public static int statsXP;
	public static int statsNumJaffas;
	public static int statsEnemyLevel;

	//TUTORIAL
	public static bool isTutorial;
	public static int tutorialID;

	public bool isNurse = false;

	public static bool isIphone;
	public static bool isLowHardware;
	public GameObject levelMesh;
	public GameObject[] lowHardwareObjects;

	public SoundManager2 soundManager;

	public static bool isInPause = false;
	public float oldTimeSpeed;
	public GameObject pauseButton;
	public GameObject unpauseButton;
	public UIPanel panelPause;

	/// <summary>
	/// Enemy attack phase read by UpdateTutorial. A change from 0 to 1 marks the start of an
	/// attack, and 1 or 2 is the window in which to react.
	/// </summary>
	public static int enemyAttackState = -1;

	private Vector3 pauseAnchorOffset = new Vector3();

	/// <summary>
	/// Draw source for DoParry. Only its 0 entry leads to a QTE; a 5 gives an ordinary parry.
	/// </summary>
	private URandom.ShuffleBagCollection<int> parryQTEBag;

	public static int levelHealth;
	public static int levelShield;
	public static int levelAttack;
	public static int levelDefense;

	public static bool isSurvival;
	LoadLevelInfo.LevelState lvlState;

	public UILabel labelTier;

	public GameObject fastForward;
	bool isFastforward;

	public Transform PauseAnchor;
	/// <summary>
	/// Horizontal slide speed of the pause anchor in units per real second. Positive moves toward
	/// 2048, negative back to 0, and Update zeroes it on arrival.
	/// </summary>
	float pauseAnchorSpeed = 0;

	/// <summary>
	/// Added in Awake so Update can move the pause anchor by real elapsed time while Time.timeScale
	/// is 0.
	/// </summary>
	private IgnoreTimeScale ignTimeScale;

	public static bool qteTutorialDone;

	public GameObject SurvivalText;
	/// <summary>
	/// Tutorial marker that trails tutorialID. Steps 2 to 5 check it against the previous step to
	/// run a short delay, timed by oldTutorialTimer, before showing their prompt.
	/// </summary>
	private int oldTuTorialID;
	private float oldTutorialTimer;

	public static bool pauseTutorial;
	public static bool isQTEPressed;
   
   private URandom.ShuffleBagCollection<int> attackBag;

	/// <summary>
	/// enemyAttackState as it was on the previous UpdateTutorial call, used to detect the 0-to-1
	/// edge.
	/// </summary>
	private int oldTutorialAttackState = -1;

	/// <summary>
	/// Slides the pause anchor to the stats position at x 2048. At 4000 units per second the move
	/// takes about 0.5 s of real time, and Update only runs it while paused.
	/// </summary>
	public void GoToStats() {
		pauseAnchorSpeed = 4000f;
	}

	public void ExitStats() {
		pauseAnchorSpeed = -4000f;
	}

	/// <summary>
	/// Like Restart and PauseOut, acts only while the pause panel is enabled and Update has already
	/// activated the unpause button. Survival runs return to MainMenu; other runs return to
	/// SelectLevel.
	/// </summary>
	public void ReturnSelectLevel() {
		if(panelPause.enabled && unpauseButton.active) {
			panelPause.enabled = false;

			if(isSurvival) {
				LoadLevelInfo.LoadNewLevel("MainMenu");
			} else {
				LoadLevelInfo.LoadNewLevel("SelectLevel");
			}
		}
	}

	public void Restart() {
		if(panelPause.enabled && unpauseButton.active) {
			panelPause.enabled = false;
			LoadLevelInfo.LoadPlayableLevel();
		}
	}

	/// <summary>
	/// Restores the time scale saved by PausePressed. Update refreshes that value if Time.timeScale
	/// was changed during the pause.
	/// </summary>
	public void PauseOut() {		
		if(panelPause.enabled && unpauseButton.active) {
			panelPause.enabled = false;
			panelInterface.enabled = true;

			Time.timeScale = oldTimeSpeed;
			isInPause = false;
		}
	}

	/// <summary>
	/// Saves the current Time.timeScale before freezing it, so PauseOut resumes at that speed, for
	/// example the 0.05 slow motion of a return attack. Also puts the stats anchor back at its
	/// origin.
	/// </summary>
	public void PausePressed() {
		isInPause = true;
		panelPause.enabled = true;
		panelInterface.enabled = false;

		oldTimeSpeed = Time.timeScale;
		Time.timeScale = 0;
		pauseAnchorOffset.x = 0;
		pauseAnchorOffset.y = 0;
		PauseAnchor.localPosition = pauseAnchorOffset;
		pauseAnchorSpeed = 0;
	}

	/// <summary>
	/// Resets the static flags first, because static fields keep their values across scene loads.
	/// Then derives the level setup from LoadLevelInfo and the saved upgrades before Start uses
	/// them.
	/// </summary>
	void Awake() {
		isSurvival = false;

		isInPause = false;
		isTutorial = false;
		panelPause.enabled = false;

		Global2.instance = null;

		levelID = LoadLevelInfo.GetLvlID();
		lvlState = LoadLevelInfo.GetLvlState();

		enemyLevel = levelID;

		int totalXP = PlayerPrefs.GetInt("PlayerExperience", 0);
		// Integer division: 2500 XP gives player level 2.
		playerLevel = totalXP/1000;

		// Levels repeat in cycles of six. levelType 5 is a boss level, and numJaffas = levelType/2
		// + 1, so levelID 4 (type 4) gives 3 enemies and levelID 6 (type 0) gives 1.
		levelType = levelID % 6;

		levelHealth = PlayerPrefs.GetInt("PlayerExperience_Health", 1);
		levelShield = PlayerPrefs.GetInt("PlayerExperience_shield", 1);
		levelAttack = PlayerPrefs.GetInt("PlayerExperience_attack", 1);
		levelDefense = PlayerPrefs.GetInt("PlayerExperience_defense", 1);

		// Stored as 0 or 1; SetQTEAnim writes 1 the first time a QTE is finished.
		qteTutorialDone = (PlayerPrefs.GetInt("QteTutoDone", 0) == 1 ? true : false);

		IsBoss = (levelType == 5 ? true : false);		
		numJaffas = levelType/2 + 1;

		//STATS INFO
		statsNumJaffas = numJaffas;

		// Cleared here; Update's DieJaffa branch sets it when choosing the next enemy.
		IsArmored = false;

		statsParried = 0;
		statsDodges = 0;
		statsBlocks = 0;  
		statsLevel = (int)playerLevel;
		statsXP = totalXP;
		statsEnemyLevel = levelID;

		// Survival starts with numJaffas 0. Each NewJaffa subtracts 2 and sets enemyLevel =
		// -numJaffas, so enemies come at levels 2, 4, 6 and so on. Outside survival, levelID 0 is
		// the tutorial.
		if(lvlState == LoadLevelInfo.LevelState.Survival) {
			isSurvival = true;
			numJaffas = 0;
			enemyLevel = -numJaffas;

		} else if(levelID == 0) {
			isTutorial = true;
			tutorialID = 0;
		}

		if(labelTier != null) {
			labelTier.enabled = false;
		}

		if(fastForward != null) {
			fastForward.SetActiveRecursively(false);
		}

		isIphone = LoadLevelInfo.GetIsIphone();
		isLowHardware = LoadLevelInfo.GetIsLowHardware();

		// On low-end hardware, swaps materials using the built-in Diffuse shader to the mobile
		// variant and disables the listed extra objects.
		if(isLowHardware) {
			Renderer[] level = levelMesh.GetComponentsInChildren<Renderer>();

			for(int i = 0; i < level.Length; i++) {
				if(String.Compare(level[i].material.shader.name, "Diffuse") == 0) {
					level[i].material.shader = Shader.Find("Mobile/Diffuse");
				}
			}

			for(int i = 0; i < lowHardwareObjects.Length; i++) {
				lowHardwareObjects[i].SetActiveRecursively(false);
			}
		}

		ignTimeScale = gameObject.AddComponent<IgnoreTimeScale>();
	}

	// Use this for initialization
	void Start() {

		urand = new UnityRandom();

		GUI_QTE_0.SetActiveRecursively(false);
		GUI_QTE_1.SetActiveRecursively(false);
		GUI_QTE_2.SetActiveRecursively(false);
		GUI_TAPTAP.SetActiveRecursively(false);
		GUI_XP.SetActiveRecursively(false);
		GUI_STATS.SetActiveRecursively(false);
		GUI_BLACKBG.SetActiveRecursively(false);
		GUI_YOUWIN.SetActiveRecursively(false);
		GUI_YOULOSE.SetActiveRecursively(false);
		GUI_TOUCH.SetActiveRecursively(false);
		GUI_RIGHT_DODGE.SetActiveRecursively(false);
		GUI_LEFT_DODGE.SetActiveRecursively(false);
		GUI_BLOCK.SetActiveRecursively(false);
		GUI_SWIPE.SetActiveRecursively(false);
		GUI_SWIPE_ATTACK.SetActiveRecursively(false);
		GUI_SWIPELEFT.SetActiveRecursively(false);
		GUI_SWIPERIGHT.SetActiveRecursively(false);

		// Captured before any cinematic, so NewJaffa can restore the combat center and both
		// characters after cinematics move them to the origin.
		combatCenterPos = combatCenter.position;
		combatCenterAngle = combatCenter.eulerAngles;

		playerStartPos = playerCharacter.transform.localPosition;
		enemyStartPos = enemyCharacter.transform.localPosition;

		playerFSM = playerCharacter.GetComponent<PlayMakerFSM>();
		enemyFSM = enemyCharacter.GetComponent<PlayMakerFSM>();

		playerController = playerCharacter.GetComponent<CloseCombatController>();
		enemyController = enemyCharacter.GetComponent<CloseCombatController>();

		// Gives both controllers a back-reference to this manager.
		playerController.combatManager = this;
		enemyController.combatManager = this;

		// Boss levels are fought against one enemy, overriding Awake's count (type 5 would give
		// 3). SetJaffaType receives 2 for a boss, 1 for armored and 0 otherwise.
		if(IsBoss) {
			numJaffas = 1;
			statsNumJaffas = numJaffas;
			enemyController.SetJaffaType(2);
		} else if(IsArmored) {
			enemyController.SetJaffaType(1);
		} else {
			enemyController.SetJaffaType(0);
		}

		// Must run before NewJaffa. It sets life and shield charges, while NewJaffa only
		// recomputes playerDamage for the new enemyLevel.
		SetPlayerParams();

		cameraFadeTexture = iTween2.CameraTexture(Color.white);
		iTween2.CameraFadeAdd(cameraFadeTexture);

		// Starts the first enemy's entry cinematic and takes that enemy off numJaffas.
		NewJaffa();

		shieldON.SetActiveRecursively(true);
		shieldOFF.SetActiveRecursively(false);

		specialActive = -1;

		if(suckingBallGhoaulParticle) {
			suckingBallGhoaulParticle.Stop(true);
		}

		pauseTutorial = false;

		// Holds one 0 and a batch of 5s; DoParry starts a QTE only when it draws the 0.
		parryQTEBag = new URandom.ShuffleBagCollection<int>();
		parryQTEBag.Add(0,1);
		parryQTEBag.Add(5,20);

		if(!isSurvival) {

			// Here enemyLevel equals levelID, so level 0 shows Tutorial and other levels show
			// their rank.
			if(enemyLevel == 0) {
				labelTier.text = "Tutorial";
			} else {
				labelTier.text = "Rank " + enemyLevel;
			}

			labelTier.enabled = true;

		} else if(isSurvival && SurvivalText != null) {
			SurvivalText.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Skips the current cinematic. Update uses the flag in the next cinematic state and clears it.
	/// </summary>
	public void DoFastForward() {
		isFastforward = true;
	}

	/// <summary>
	/// Sets up the next enemy and its entry cinematic. It lowers numJaffas, raises the survival
	/// enemyLevel, rebuilds the survival attack bag, recomputes both sides' damage, clears the
	/// dodge window and counters, and restores positions. Update moves from EnterCinematic to
	/// Combat when the player's animation ends.
	/// </summary>
	private void NewJaffa() {
		CameraController.isCameraRight = true;

		numJaffas -= 1;


		if(isSurvival) {

			// Survival takes a second decrement, so enemyLevel rises by 2 per enemy and the label
			// shows enemyLevel/2. For example, the third enemy is level 6, Tier 3.
			numJaffas -= 1;
			enemyLevel = -numJaffas;

			// Rebuilt from the new enemyLevel and IsBoss, so later survival enemies draw from
			// wider attack pools.
			GenerateBag();

			labelTier.text = "Tier " + enemyLevel/2;
			labelTier.enabled = true;
		}


		combatState = CombatState.EnterCinematic;
		playerController.PlayAnimation("Anim_Cinematic_Presentation_Tealc");
		enemyController.PlayAnimation("Anim_Cinematic_Presentation_Jaffa");
		cameraController.PlayCinematicCamera("Anim_Cinematic_Presentation_Camera");

		enemyController.staffSwipe.StartTrail(0.3f, 0.1f);
		panelInterface.enabled = false;

		breakDone = false;

		// Reads IsArmored and IsBoss, which Update's DieJaffa branch sets before the new-enemy
		// cinematic leads here.
		SetEnemyParams();

		ResetPlayerSurvivalParams();

		dodgingTime = false;
		dodgingTimeFast = false;
		counterDodges = 0;
		counterBlocks = 0;

		playerCharacter.transform.localPosition = playerStartPos;
		enemyCharacter.transform.localPosition = enemyStartPos;
		combatCenter.position = combatCenterPos;
		combatCenter.eulerAngles = combatCenterAngle;
	}

	private void ResetPlayerSurvivalParams() {
		// Same formula as in SetPlayerParams, redone because enemyLevel changes per enemy.
		// levelAttack 2 against enemyLevel 4 gives 15 + 10 - 10 = 15; any result at or below 5 is
		// raised to 5.
		playerDamage = 15 + levelAttack*5 - enemyLevel*2.5f;

		if(playerDamage <= 5) {
			playerDamage = 5;
		}
	}

	private void SetPlayerParams() {
		// levelHealth 1 gives 162 life; levelShield 1 gives 6 shield charges.
		maxLifePlayer = lifePlayer = 150 + levelHealth*12;
		playerDamage = 15 + levelAttack*5 - enemyLevel*2.5f;

		if(playerDamage <= 5) {
			playerDamage = 5;
		}
		
		numBlocksForPlayer = levelShield * 3 + 3;
	}

	private void SetEnemyParams() {

		// Base 100 + 10 per level, replaced by 200 + 15 per level when armored or 200 + 20 per
		// level for a boss. enemyLevel 3 gives 130, 245 or 260.
		maxLifeEnemy = lifeEnemy = 100 + enemyLevel*10;

		if(IsArmored) {
			maxLifeEnemy = lifeEnemy = 200 + enemyLevel*15;
		} else if(IsBoss) {
			maxLifeEnemy = lifeEnemy = 200 + enemyLevel*20;
		}

		// enemyLevel 3 against levelDefense 2 gives 15 + 15 - 5 = 25; the floor is 5.
		enemyDamage = 15 + enemyLevel*5 - levelDefense*2.5f;

		if(enemyDamage <= 5) {
			enemyDamage = 5;
		}
	}

	/// <summary>
	/// Runs every frame from Update, so a single hit never takes more than a quarter of the
	/// target's maximum life. With maxLifePlayer 162, enemyDamage is capped at 40.5.
	/// </summary>
	private void CheckParamsLimits() {
		if(enemyDamage > maxLifePlayer*0.25f) {
			enemyDamage = maxLifePlayer*0.25f;
		}
		
		if(playerDamage > maxLifeEnemy*0.25f) {
			playerDamage = maxLifeEnemy*0.25f;
		}
	}

	/// <summary>
	/// Called after each landed player hit. The first hit that leaves the enemy below half life but
	/// above 10 resets both FSMs with StartAgain and plays the break cinematic. Update returns to
	/// Combat when the enemy's animation ends.
	/// </summary>
	public void StartCombatBreak() {

		if(!breakDone && lifeEnemy < maxLifeEnemy/2 && lifeEnemy > 10) {
			breakDone = true;

			panelInterface.enabled = false;

			playerFSM.Fsm.Event("StartAgain");
			enemyFSM.Fsm.Event("StartAgain");

			combatState = CombatState.Break;

			enemyController.PlayAnimation("Anim_Cinematic_Break_Jaffa");
			cameraController.PlayCinematicCamera("Anim_Cinematic_Break_Camera");
			playerController.PlayAnimation("Anim_Player_Idle");

			// Cinematics play with the enemy at the origin; Update puts it back at enemyStartPos
			// afterwards.
			enemyCharacter.transform.localPosition = Vector3.zero;

			CameraController.isCameraRight = false;
		}
	}

	// Update is called once per frame
	void Update() {

		// Refreshed first, so the pause slide below uses this frame's real time.
		ignTimeScale.ForceUpdateRealTimeDelta();

		//LIMITS
		CheckParamsLimits();

		//PAUSE
		if(isInPause) {

			// If something restored time during the pause, keep that speed for resuming and freeze
			// again.
			if(Time.timeScale != 0 ) {
				oldTimeSpeed = Time.timeScale;
				Time.timeScale = 0;
			}


			// Moves by real time and clamps the slide to 0..2048, stopping at either end.
			if(pauseAnchorSpeed > 0) {

				pauseAnchorOffset.x += pauseAnchorSpeed * ignTimeScale.realTimeDelta;
				
				if(pauseAnchorOffset.x >= 2048) {
					pauseAnchorOffset.x = 2048;
					pauseAnchorSpeed = 0;
				}
			} else if(pauseAnchorSpeed < 0) {

				pauseAnchorOffset.x += pauseAnchorSpeed * ignTimeScale.realTimeDelta;
				
				if(pauseAnchorOffset.x <= 0) {
					pauseAnchorOffset.x = 0;
					pauseAnchorSpeed = 0;
				}
			}

			PauseAnchor.localPosition = pauseAnchorOffset;

		}
		//PAUSE

		if(panelInterface.enabled && panelInterface.gameObject.active && !pauseButton.active) {
			pauseButton.SetActiveRecursively(true);
		} else if(!panelInterface.enabled || !panelInterface.gameObject.active) {
			if(pauseButton.active) {
				pauseButton.SetActiveRecursively(false);
			}
		}


		if(panelPause.enabled  && !unpauseButton.active) {
			unpauseButton.SetActiveRecursively(true);
		} else if(!panelPause.enabled  && unpauseButton.active) {
			unpauseButton.SetActiveRecursively(false);
		}

		// Bar fill ratios. The player's ratio also decides death in Combat; 81 of 162 life fills
		// half the bar.
		float fillPlayerValue = lifePlayer/maxLifePlayer;
		float fillEnemyValue = lifeEnemy/maxLifeEnemy;

		playerLife.fillAmount = fillPlayerValue;
		enemyLife.fillAmount = fillEnemyValue;

		//STATE UPDATE
		if(combatState == CombatState.EnterCinematic) {
			// The entry cinematic ends when the player's animation finishes or fast-forward is
			// pressed. Both FSMs then get StartCombat, the HUD returns, and the tutorial gets its
			// first update.
			if(playerController.IsAnimEnded() || isFastforward) {

				isFastforward = false;
				fastForward.SetActiveRecursively(false);

				if(labelTier != null) {
					labelTier.enabled = false;
			   	}

				if(SurvivalText != null) {
					SurvivalText.SetActiveRecursively(false);
				}

				combatState = CombatState.Combat;
				playerFSM.Fsm.Event("StartCombat");
				enemyFSM.Fsm.Event("StartCombat");
				cameraController.StartCombatCamera();
				panelInterface.enabled = true;

				UpdateTutorial();
			}
		} else if(combatState == CombatState.BreakQTE) {

			//Start Camera Fade FROM
			if(playerController.IsAnimEnded()) {
				// The QTE ending follows the player's animation, while break and ribbon endings
				// below follow the enemy's.
				iTween2.CameraFadeFrom(iTween2.Hash("amount", 1f, "time", 0.3f, "ignoretimescale", true));

				combatState = CombatState.Combat;
				playerFSM.Fsm.Event("StartCombat");
				enemyFSM.Fsm.Event("StartCombat");
				cameraController.StartCombatCamera();
				
				panelInterface.enabled = true;
				enemyCharacter.transform.localPosition = enemyStartPos;
			}
		} else if(combatState == CombatState.Break || combatState == CombatState.RibbonEnd) {
			if(enemyController.IsAnimEnded()) {
				iTween2.CameraFadeFrom(iTween2.Hash("amount", 1f, "time", 0.3f, "ignoretimescale", true)); //Start Camera Fade FROM

				combatState = CombatState.Combat;
				playerFSM.Fsm.Event("StartCombat");
				enemyFSM.Fsm.Event("StartCombat");
				cameraController.StartCombatCamera();
				panelInterface.enabled = true;

				enemyCharacter.transform.localPosition = enemyStartPos;
			}
		} else if(combatState == CombatState.Combat) {
			
			isFastforward = false;
			
			// Keyboard dodges: a fresh press sends a directional dodge and holding sends
			// DodgePressed. At most one event is sent per frame, with left checked first.
			if(Input.GetKeyDown(KeyCode.LeftArrow)) {
				playerFSM.Fsm.Event("DodgeLeft");
			} else if(Input.GetKeyDown(KeyCode.RightArrow)) {
				playerFSM.Fsm.Event("DodgeRight");
			} else if(Input.GetKey(KeyCode.LeftArrow)) {
				playerFSM.Fsm.Event("DodgePressed");
			} else if(Input.GetKey(KeyCode.RightArrow)) {
				playerFSM.Fsm.Event("DodgePressed");
			}

			//DIE PLAYER
			if(fillPlayerValue <= 0) {
				PlayerKilled();
			}

			if(lifeEnemy <= 0) {
				EnemyKilled();
			}

			//BLOCK SHIELD
			if(numBlocksForPlayer > 0) {
				if(!shieldON.active) {
					shieldON.SetActiveRecursively(true);
					shieldOFF.SetActiveRecursively(false);
				}
			} else {
				if(!shieldOFF.active) {
					shieldON.SetActiveRecursively(false);
					shieldOFF.SetActiveRecursively(true);
				}
			}

			UpdateTutorial();
			
		} else if(combatState == CombatState.DieJaffa) {
			// Waits for both death animations, unless fast-forwarded, then either brings in the
			// next enemy or ends the level.
			if((enemyController.IsAnimEnded() && playerController.IsAnimEnded()) || isFastforward) {

				isFastforward = false;
				fastForward.SetActiveRecursively(false);

				if(numJaffas > 0 || isSurvival) {

					if(isSurvival) {
						IsBoss = false;
						IsArmored = false;

						// The survival type comes from enemyLevel before NewJaffa raises it by 2.
						// Levels are even, so % 10 gives 0, 2, 4, 6 or 8: 8 (for example 18) picks
						// a boss, 4 and 6 an armored enemy, 0 and 2 a normal one.
						int levelRank = (int)enemyLevel % 10;

						if(levelRank == 8) {
							IsBoss = true;
						} else if(levelRank >= 4) {
							IsArmored = true;
						}

						if(IsBoss) {
							enemyController.SetJaffaType(2);
						} else if(IsArmored) {
							enemyController.SetJaffaType(1);
						} else {
							enemyController.SetJaffaType(0);
						}
					} else {
						// In normal levels the final enemy is armored. With 3 enemies, numJaffas
						// is 1 when the second falls, so the third is armored.
						if(numJaffas <= 1) {
							enemyController.SetJaffaType(1);
							IsArmored = true;
						}
					}
					
					isFastforward = false;
					fastForward.SetActiveRecursively(true);
					
					combatState = CombatState.NewEnemyCinematic;
					panelInterface.enabled = false;
					
					playerFSM.Fsm.Event("StartAgain");
					enemyFSM.Fsm.Event("StartAgain");

					if(isNurse) {
						playerController.PlayAnimation("Anim_Cinematic_Nursing_JaffaEnter_Tealc");
						enemyController.PlayAnimation("Anim_Cinematic_Nursing_JaffaEnter_Jaffa");
						cameraController.PlayCinematicCamera("Anim_Cinematic_Nursing_JaffaEnter_Camera");
					} else {
						enemyController.PlayAnimation("Anim_Cinematic_Stargate_JaffaEnter_Jaffa");
						cameraController.PlayCinematicCamera("Anim_Cinematic_Stargate_JaffaEnter_Camera");
						playerController.PlayAnimation("Anim_Cinematic_Stargate_JaffaEnter_Tealc");
					}
					
					// The enter cinematic expects everything at the origin; NewJaffa restores the
					// saved positions when it is set up.
					enemyCharacter.transform.localPosition = Vector3.zero;
					playerCharacter.transform.localPosition = Vector3.zero;
					combatCenter.position = Vector3.zero;
					combatCenter.eulerAngles = Vector3.zero;
				} else {
					// No enemies left: show the win overlay and record the results. EndGame loads
					// the EndLevel scene.
					combatState = CombatState.StatsScreen;
					GUI_STATS.SetActiveRecursively(true);
					GUI_BLACKBG.SetActiveRecursively(true);
					GUI_YOUWIN.SetActiveRecursively(true);
					GUI_TOUCH.SetActiveRecursively(true);

					EndGame(true);
				}
			}
		} else if(combatState == CombatState.NewEnemyCinematic) {
			// Once the enemy's entry animation ends, NewJaffa sets up the fight and starts the
			// presentation cinematic.
			if(enemyController.IsAnimEnded() || isFastforward) { //Start Camera Fade TO
				isFastforward = false;
				fastForward.SetActiveRecursively(false);

				cameraController.StartCombatCamera();
				NewJaffa();
			}
		} else if(combatState == CombatState.DiePlayer) {
			// After the player's death animation, show the lose overlay and record the failure.
			if(playerController.IsAnimEnded()) {
				combatState = CombatState.StatsScreen;

				GUI_STATS.SetActiveRecursively(true);
				GUI_BLACKBG.SetActiveRecursively(true);
				GUI_YOULOSE.SetActiveRecursively(true);
				GUI_TOUCH.SetActiveRecursively(true);

				EndGame(false);
			}
		}
		//STATE UPDATE
		
		//BLOCKS UPDATE
		labelNumBlocks.text = string.Empty + numBlocksForPlayer;
	}

	/// <summary>
	/// Drives tutorial steps 0 to 7 from Update. The matching actions advance tutorialID: a dodge
	/// advances steps 0 and 1, a block step 2, a parry in CanParry steps 3 to 5. Each step hides
	/// unrelated HUD, sets pauseTutorial when an enemy attack begins (enemyAttackState going from 0
	/// to 1), and shows its prompt while the attack is in phase 1 or 2.
	/// </summary>
	public void UpdateTutorial() {
		if(isTutorial) {
			if(tutorialID == 0) {
				//--------------------------------------------------------
				oldTuTorialID = 0;
				oldTutorialTimer = 0;

				shieldON.SetActiveRecursively(false);
				shieldOFF.SetActiveRecursively(false);
				labelNumBlocks.gameObject.SetActiveRecursively(false);
				leftDodgeGUI.SetActiveRecursively(false);

				// Step 0 teaches the right dodge. The prompt appears once an attack is under way,
				// and the pause is released when the camera reports a right dodge.
				if(enemyAttackState < 1) {
					rightDodgeGUI.SetActiveRecursively(false);
				} else {
					if(oldTutorialAttackState == 0) {
						pauseTutorial = true;
					} else if(CameraController.isRightDodging) {
						pauseTutorial = false;
					}

					if(!rightDodgeGUI.active) {
						rightDodgeGUI.SetActiveRecursively(true);
					}

					GUI_RIGHT_DODGE.SetActiveRecursively(true);
				}
				//--------------------------------------------------------
			} else if(tutorialID == 1) {
				//--------------------------------------------------------
				oldTutorialTimer = 2.0f;

				shieldON.SetActiveRecursively(false);
				shieldOFF.SetActiveRecursively(false);
				labelNumBlocks.gameObject.SetActiveRecursively(false);
				rightDodgeGUI.SetActiveRecursively(false);
				GUI_RIGHT_DODGE.SetActiveRecursively(false);

				// oldTuTorialID 1 records that the left-dodge attack has begun; if it never does,
				// step 2 skips its delay.
				if(enemyAttackState == 1 && oldTutorialAttackState == 0) {
					oldTuTorialID = 1;
					pauseTutorial = true;
				} else if(CameraController.isLeftDodging) {
					pauseTutorial = false;
				}

				if(oldTuTorialID == 1 && (enemyAttackState == 1 || enemyAttackState == 2)) {
					if(!leftDodgeGUI.active) {
						leftDodgeGUI.SetActiveRecursively(true);
					}

					GUI_LEFT_DODGE.SetActiveRecursively(true);
				} else {
					leftDodgeGUI.SetActiveRecursively(false);
					GUI_LEFT_DODGE.SetActiveRecursively(false);
				}

				//--------------------------------------------------------
			} else if(tutorialID == 2) {
				//--------------------------------------------------------

				if(oldTuTorialID == 1) {
					// Counts down the 2 s delay before the block prompt, then marks step 2 as
					// started and sets 2.5 s for step 3's delay.
					oldTutorialTimer -= Time.deltaTime;

					if(oldTutorialTimer <= 0) {
						oldTuTorialID = 2;
						oldTutorialTimer = 2.5f;
					}

					shieldON.SetActiveRecursively(false);
					labelNumBlocks.gameObject.SetActiveRecursively(false);
					GUI_BLOCK.SetActiveRecursively(false);
				} else {

					// Pauses at the attack start, shows the shield and block prompt during the
					// attack, and releases the pause when block is pressed.
					if(enemyAttackState == 1 && oldTutorialAttackState == 0) {
						pauseTutorial = true;
					} else if(enemyAttackState == 1 || enemyAttackState == 2) {
						if(!shieldON.active) {
							shieldON.SetActiveRecursively(true);
							labelNumBlocks.gameObject.SetActiveRecursively(true);
						}

						GUI_BLOCK.SetActiveRecursively(true);
					} else {
						shieldON.SetActiveRecursively(false);
						labelNumBlocks.gameObject.SetActiveRecursively(false);
						GUI_BLOCK.SetActiveRecursively(false);
					}

					if(CameraController.isBlockPressed) {
						pauseTutorial = false;
					}
				}

				shieldOFF.SetActiveRecursively(false);
				rightDodgeGUI.SetActiveRecursively(false);
				leftDodgeGUI.SetActiveRecursively(false);
				GUI_LEFT_DODGE.SetActiveRecursively(false);
				//--------------------------------------------------------
			} else if(tutorialID == 3) {
				//--------------------------------------------------------

				if(oldTuTorialID == 2) {
					// Step 3 waits the 2.5 s, then shows the swipe prompt during attacks.
					oldTutorialTimer -= Time.deltaTime;

					if(oldTutorialTimer <= 0) {
						oldTuTorialID = 3;
						oldTutorialTimer = 2.0f;
					}
				} else {
					if(enemyAttackState == 1 && oldTutorialAttackState == 0) {
						pauseTutorial = true;
					} else if(enemyAttackState == 1 || enemyAttackState == 2) {
						GUI_SWIPE.SetActiveRecursively(true);
					} else {
						GUI_SWIPE.SetActiveRecursively(false);
					}
				}
				
				shieldON.SetActiveRecursively(false);
				labelNumBlocks.gameObject.SetActiveRecursively(false);
				shieldOFF.SetActiveRecursively(false);
				rightDodgeGUI.SetActiveRecursively(false);
				leftDodgeGUI.SetActiveRecursively(false);
				GUI_BLOCK.SetActiveRecursively(false);
				//--------------------------------------------------------
			} else if(tutorialID == 4) {
				//--------------------------------------------------------
				if(oldTuTorialID == 3) {
					// Step 4 waits 2 s, then shows the left-swipe prompt during attacks.
					oldTutorialTimer -= Time.deltaTime;

					if(oldTutorialTimer <= 0) {
						oldTuTorialID = 4;
						oldTutorialTimer = 2.0f;
					}

					GUI_SWIPELEFT.SetActiveRecursively(false);
				} else {
					if(enemyAttackState == 1 && oldTutorialAttackState == 0) {
						pauseTutorial = true;
					} else if(enemyAttackState == 1 || enemyAttackState == 2) {
						GUI_SWIPELEFT.SetActiveRecursively(true);
					} else {
						GUI_SWIPELEFT.SetActiveRecursively(false);
					}
				}

				shieldON.SetActiveRecursively(false);
				labelNumBlocks.gameObject.SetActiveRecursively(false);
				shieldOFF.SetActiveRecursively(false);
				rightDodgeGUI.SetActiveRecursively(false);
				leftDodgeGUI.SetActiveRecursively(false);
				GUI_BLOCK.SetActiveRecursively(false);
				GUI_SWIPE.SetActiveRecursively(false);
				//--------------------------------------------------------
			} else if(tutorialID == 5) {
				//--------------------------------------------------------
				if(oldTuTorialID == 4) {
					// Step 5 waits 2 s, then shows the right-swipe prompt during attacks.
					oldTutorialTimer -= Time.deltaTime;

					if(oldTutorialTimer <= 0) {
						oldTuTorialID = 5;
						oldTutorialTimer = 2.0f;
					}
				} else {
					if(enemyAttackState == 1 && oldTutorialAttackState == 0) {
						pauseTutorial = true;
					} else if(enemyAttackState == 1 || enemyAttackState == 2) {
						GUI_SWIPERIGHT.SetActiveRecursively(true);
					} else {
						GUI_SWIPERIGHT.SetActiveRecursively(false);
					}
				}
				
				shieldON.SetActiveRecursively(false);
				labelNumBlocks.gameObject.SetActiveRecursively(false);
				shieldOFF.SetActiveRecursively(false);
				rightDodgeGUI.SetActiveRecursively(false);
				leftDodgeGUI.SetActiveRecursively(false);
				GUI_BLOCK.SetActiveRecursively(false);
				GUI_SWIPELEFT.SetActiveRecursively(false);
				//--------------------------------------------------------
			} else if(tutorialID == 6) {
				GUI_SWIPE_ATTACK.SetActiveRecursively(true);
				shieldON.SetActiveRecursively(false);
				labelNumBlocks.gameObject.SetActiveRecursively(false);
				shieldOFF.SetActiveRecursively(false);
				rightDodgeGUI.SetActiveRecursively(false);
				leftDodgeGUI.SetActiveRecursively(false);
				GUI_SWIPE.SetActiveRecursively(false);
				GUI_SWIPERIGHT.SetActiveRecursively(false);
			} else if(tutorialID == 7) {
				// Runs once: restores the regular HUD, moves tutorialID past the last step and
				// clears isTutorial.
				shieldON.SetActiveRecursively(true);
				labelNumBlocks.gameObject.SetActiveRecursively(true);
				rightDodgeGUI.SetActiveRecursively(true);
				leftDodgeGUI.SetActiveRecursively(true);
				GUI_RIGHT_DODGE.SetActiveRecursively(false);
				GUI_LEFT_DODGE.SetActiveRecursively(false);
				GUI_BLOCK.SetActiveRecursively(false);
				GUI_SWIPE.SetActiveRecursively(false);
				GUI_SWIPE_ATTACK.SetActiveRecursively(false);
				tutorialID++;
				isTutorial = false;
			}
		}

		//UPDATE ATTACK STATE
		oldTutorialAttackState = enemyAttackState;
	}

	/// <summary>
	/// Stops both FSMs and plays the player death cinematic; Update moves to the lose screen when
	/// the player's animation ends.
	/// </summary>
	private void PlayerKilled() {
		combatState = CombatState.DiePlayer;

		playerFSM.Fsm.Event("StopCombat");
		enemyFSM.Fsm.Event("StopCombat");
		
		playerController.PlayAnimation("Anim_Cinematic_Player_Dead");
		enemyController.PlayAnimation("Anim_Cinematic_Presentation_Jaffa");
		cameraController.PlayCinematicCamera("Anim_Cinematic_Player_Dead_Camera");
		
		panelInterface.enabled = false;

		enemyController.staffSwipe.FadeOut(1);
		enemyController.staffSwipeB.FadeOut(1);
	}

	/// <summary>
	/// Ends the current enemy. It stops combat, plays one of two death cinematics at random, grants
	/// and stores 100 XP at once, and shows the fast-forward button. Update's DieJaffa branch
	/// decides what comes next.
	/// </summary>
	private void EnemyKilled() {
		iTween2.CameraFadeFrom(iTween2.Hash("amount", 1f, "time", 0.3f, "ignoretimescale", true)); //Start Camera Fade FROM
	   
		enemyCharacter.transform.localPosition = Vector3.zero;
		combatState = CombatState.DieJaffa;
		
		playerFSM.Fsm.Event("StopCombat");
		enemyFSM.Fsm.Event("StopCombat");

		// With int bounds the upper limit is excluded, so rnd is 0 or 1.
		int rnd = UnityEngine.Random.Range(0, 2);

		if(rnd == 0) {
			playerController.PlayAnimationReseat("Anim_Cinematic_NPC_Dead_Tealc");
			enemyController.PlayAnimationReseat("Anim_Cinematic_NPC_Dead_Jaffa");
			cameraController.PlayCinematicCamera("Anim_Cinematic_NPC_Dead_Camera");
		} else {
			playerController.PlayAnimationReseat("Anim_Cinematic_NPC_Dead2_Tealc");
			enemyController.PlayAnimationReseat("Anim_Cinematic_NPC_Dead2_Jaffa");
			cameraController.PlayCinematicCamera("Anim_Cinematic_NPC_Dead2_Camera");
		}

		panelInterface.enabled = false;

		enemyController.staffSwipe.FadeOut(1);
		enemyController.staffSwipeB.FadeOut(1);

		GUI_XP.SetActiveRecursively(true);
		
		int totalXP = PlayerPrefs.GetInt("PlayerExperience", 0);
		totalXP += 100;
		PlayerPrefs.SetInt("PlayerExperience", totalXP);
		// 1950 XP becomes 2050, and the player level goes from 1 to 2.
		playerLevel = totalXP/1000;

		statsLevel = (int)playerLevel;
		statsXP = totalXP;

		isFastforward = false;
		fastForward.SetActiveRecursively(true);
	}

	/// <summary>
	/// Returns whether the player's swipe counters the enemy's attack. In the tutorial only steps 3
	/// to 5 allow it. The enemy must be in its parryable preparation state and not in special
	/// attack 2 or 100. Horizontal swipes must match the enemy's direction, any vertical swipe
	/// answers any vertical attack, and each diagonal has a paired answer: upLeft_to_bottomRight is
	/// met by bottomLeft_To_upRight.
	/// </summary>
	public bool CanParry(SwipeType swipeToCheck) {
		if(isTutorial && (tutorialID != 3 && tutorialID != 4 && tutorialID != 5)) {
			return false;
		}
		
		if(enemyFSM.Fsm.ActiveState != null) {
			
			if(enemyFSM.Fsm.ActiveState.Name == attack_basic_prep && specialActive != 2 && specialActive != 100) {

				if(enemyController.swipeType == SwipeType.left_to_right && swipeToCheck == SwipeType.left_to_right ||
					enemyController.swipeType == SwipeType.right_to_left && swipeToCheck == SwipeType.right_to_left ||
					enemyController.swipeType == SwipeType.upLeft_to_bottomRight && swipeToCheck == SwipeType.bottomLeft_To_upRight ||
					enemyController.swipeType == SwipeType.bottomRight_to_upLeft && swipeToCheck == SwipeType.topRight_to_bottomLeft ||
					enemyController.swipeType == SwipeType.up_to_down && swipeToCheck == SwipeType.down_to_up ||
					enemyController.swipeType == SwipeType.down_to_up && swipeToCheck == SwipeType.down_to_up ||
					enemyController.swipeType == SwipeType.up_to_down && swipeToCheck == SwipeType.up_to_down ||
					enemyController.swipeType == SwipeType.down_to_up && swipeToCheck == SwipeType.up_to_down ||
                enemyController.swipeType == SwipeType.topRight_to_bottomLeft && swipeToCheck == SwipeType.bottomRight_to_upLeft ||
					enemyController.swipeType == SwipeType.bottomLeft_To_upRight && swipeToCheck == SwipeType.upLeft_to_bottomRight)
					
			   {

					// Advances the tutorial on every successful check, which moves steps 3 to 5
					// on. UpdateTutorial only reads the counter while isTutorial is set.
					tutorialID++;

					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Resolves a parry. Outside the tutorial, a draw of 0 from parryQTEBag starts the enemy QTE
	/// sequence. Any other draw, and every tutorial parry, plays the parry and opens a return
	/// attack. Both paths slow the enemy and flash the camera.
	/// </summary>
	public void DoParry() {
		statsParried++;


      int qte_ID = parryQTEBag.Next();

		if(!isTutorial && qte_ID <= 3) {
			soundManager.StartFlash();
			enemyFSM.Fsm.Event("QTE_start");
			playerFSM.Fsm.Event("StartAgain");
		} else {
			playerFSM.Fsm.Event("DoParry");
			enemyFSM.Fsm.Event("DoParry");
			StartReturnAttack();
			soundManager.DoParrySound();
		}

		enemyController.SetEnemyParryTimeScale();

		iTween2.CameraFadeFrom(iTween2.Hash("amount", 1f, "time", 0.3f, "ignoretimescale", true));
	}

	/// <summary>
	/// Tells both FSMs that the enemy blocked the player's attack.
	/// </summary>
	public void DoEnemyBlock() {
		playerFSM.Fsm.Event("block_player");
		enemyFSM.Fsm.Event("block_player");
	}

	/// <summary>
	/// Turning the objects off and on restarts them if they are already showing. The low-damage
	/// text is hidden so only one message appears.
	/// </summary>
	public void PlayAttackText() {
		if(motionBlurText.active) {
			motionBlurText.active = false;
			attackText.active = false;
		}
		
		lowDamageText.active = false;

		motionBlurText.active = true;
		attackText.active = true;

		audio.PlayOneShot(soundManager.attackGuiSound);
	}
	
	public void PlayLowDamageText() {
		if(motionBlurText.active) {
			motionBlurText.active = false;
			attackText.active = false;
		}
		
		lowDamageText.active = false;
		
		lowDamageText.active = true;
	}

	/// <summary>
	/// Resolves a player hit. The enemy is hittable only if its current FSM state has a transition
	/// on the damaged event; then full playerDamage lands and a break may start. During a
	/// return-attack window, an unhittable enemy is stunned for 3 s with no life lost. Otherwise
	/// the hit chips 1 life.
	/// </summary>
	public void PlayerDoDamage() {
		
		bool canHit = false;
		HutongGames.PlayMaker.FsmTransition[] transitions = enemyFSM.Fsm.ActiveState.Transitions;
		foreach(HutongGames.PlayMaker.FsmTransition t in transitions) {
			if(t.EventName == "damaged") {
				canHit = true;
				break;
			}
		}
		
		//DO DAMAGE
		if(canHit) {
			hitParticles.Play(true);
			enemyFSM.Fsm.Event("damaged");
			lifeEnemy -= playerDamage;
			soundManager.DoDamageSound();
			StartCombatBreak();
		} else if(dodgingTime || dodgingTimeFast) {
			hitParticles.Play(true);
			enemyController.stunnedTime = 3.0f;
			enemyFSM.Fsm.Event("dodgeDamage");
		} else {
			hitLowParticles.Play(true);
			PlayLowDamageText();

			lifeEnemy -= 1;
			soundManager.DoDamageSound();
		}
		//DO DAMAGE

		if(isTutorial) {
			lifeEnemy = maxLifeEnemy;
			lifePlayer = maxLifePlayer;
		}
	}
	
	/// <summary>
	/// Counts a dodge and reports whether a return attack is due. With no blocks counted, the
	/// fourth dodge since the last reset returns true. During special attack 100 it always returns
	/// false.
	/// </summary>
	public bool AddAndCheck_Dodge() {
		counterDodges++;
		
		if((counterBlocks + counterDodges) >= 4 && specialActive != 100) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Opens the counter window. Time runs at 0.05, one twentieth speed, dodgingTime lets
	/// PlayerDoDamage stun, and the streak counters restart.
	/// </summary>
	public void StartReturnAttack() {
		PlayAttackText();
		
		Time.timeScale = 0.05f;
		dodgingTime = true;
		counterDodges = 0;
		counterBlocks = 0;
	}
	
	/// <summary>
	/// Resolves an enemy hit against the player's FSM state at the moment of impact. Matching
	/// dodges and charged blocks avoid damage; anything else costs enemyDamage, shakes the camera
	/// and plays hit feedback.
	/// </summary>
	public void EnemyDoDagame() {
		 
		bool isDodgingLeft = (playerFSM.Fsm.ActiveState.Name == "DodgingLeft");
		bool isDodgingRight = (playerFSM.Fsm.ActiveState.Name == "DodgingRight");
		bool isBlocking = (playerFSM.Fsm.ActiveState.Name == "Block");
		
		// Special attack 100: an energy attack hits when the player dodges toward its side. A
		// center or up_to_down attack hits a player who does not dodge. Any other case counts as a
		// dodge but never triggers a return attack.
		if(specialActive == 100) {
			//SWIPES DANIEL
			if(enemyController.swipeType  == SwipeType.energy_left && isDodgingLeft ||
				enemyController.swipeType == SwipeType.energy_right && isDodgingRight ||
				enemyController.swipeType == SwipeType.energy_center && !isDodgingRight && !isDodgingLeft ||
				enemyController.swipeType == SwipeType.up_to_down && !isDodgingRight && !isDodgingLeft) {
				
				CameraController.isShakeCamera = true;
				hitParticles.Play(true);
				playerFSM.Fsm.Event("damage_player");
				lifePlayer -= enemyDamage;
				soundManager.DoDamageSound();
				soundManager.StartPlayerDamage();
			} else {
				statsDodges++;
			}
			//SWIPES DANIEL
		} else {
			//SWIPES NORMAIS
			if(isDodgingLeft || isDodgingRight) {
				// A dodge must go toward the side where the swipe ends horizontally: left_to_right
				// and upLeft_to_bottomRight need a right dodge. Vertical swipes are avoided by
				// either dodge.
				if(enemyController.swipeType == SwipeType.left_to_right && isDodgingRight ||
					enemyController.swipeType == SwipeType.right_to_left && isDodgingLeft ||
					enemyController.swipeType == SwipeType.upLeft_to_bottomRight && isDodgingRight ||
					enemyController.swipeType == SwipeType.bottomRight_to_upLeft && isDodgingLeft ||
					enemyController.swipeType == SwipeType.up_to_down && (isDodgingRight || isDodgingLeft) ||
					enemyController.swipeType == SwipeType.down_to_up && (isDodgingRight || isDodgingLeft) ||
					enemyController.swipeType == SwipeType.topRight_to_bottomLeft && isDodgingLeft ||
					enemyController.swipeType == SwipeType.bottomLeft_To_upRight && isDodgingRight) {

					if(isTutorial) {
						if(tutorialID == 0 || tutorialID == 1) {
							tutorialID++;
						}
					}
					statsDodges++;
					
					if(AddAndCheck_Dodge()){
						StartReturnAttack();
					}
				} else {
					CameraController.isShakeCamera = true;
					hitParticles.Play(true);
					playerFSM.Fsm.Event("damage_player");
					lifePlayer -= enemyDamage;
					soundManager.DoDamageSound();
					soundManager.StartPlayerDamage();
				}
				//SWIPES NORMAIS
			} else if(isBlocking && numBlocksForPlayer > 0) {
				//BLOCK
				if(isTutorial) {
					if(tutorialID == 2) {
						tutorialID++;
					}
				}

				statsBlocks++;

				hitLowParticles.Play(true);
				hitLowExtraParticles.Play(true);

				// Block cost grows with enemy level: enemyLevel/4 charges with a minimum of 1, and
				// free at level 1 or below. enemyLevel 9 costs 2 charges.
				if(enemyLevel > 1) {
					int numBlocksToDo = (int)enemyLevel/4;

					if(numBlocksToDo == 0) {
						numBlocksToDo = 1;
					}

					numBlocksForPlayer -= numBlocksToDo;
				}
				
				// Plays the block reaction, then returns to the block pose.
				playerController.CrossfadeAnimation("Anim_Player_Block_Hit", 0.1f);
				playerController.SetNextAnimation("Anim_Player_Block_Idle");
			} else {

				CameraController.isShakeCamera = true;
				hitParticles.Play(true);
				playerFSM.Fsm.Event("damage_player");
				lifePlayer -= enemyDamage;
				soundManager.DoDamageSound();
				soundManager.StartPlayerDamage();
			}
		}
		//DO DAMAGE
		
		if(isTutorial) {
			lifeEnemy = maxLifeEnemy;
			lifePlayer = maxLifePlayer;
		}
	}

	public SwipeType GetPlayerSwipeType() {
		return playerController.swipeType;
	}

	public SwipeType GetEnemySwipeType() {
		return enemyController.swipeType;
	}
	
	/// <summary>
	/// Starts the ribbon sequence. The enemy is placed at a fixed offset, and the camera plays the
	/// attack shot for its current side with the loop queued after it. EndRibbonAttack finishes it.
	/// </summary>
	public void DoRibbonAttack() {
		playerFSM.Fsm.Event("ribbon_get");
		enemyCharacter.transform.localPosition = new Vector3(0, 0, 2.643f);

		panelInterface.enabled = false;

		if(CameraController.isCameraRight) {
			cameraController.PlayCinematicCamera("Anim_NPC_Attack_Ribbon_Win_Camera_Right_Attack");
			cameraController.PlayQueuedCinematicCamera("Anim_NPC_Attack_Ribbon_Win_Camera_Right_Loop");
		} else {
			cameraController.PlayCinematicCamera("Anim_NPC_Attack_Ribbon_Win_Camera_Left_Attack");
			cameraController.PlayQueuedCinematicCamera("Anim_NPC_Attack_Ribbon_Win_Camera_Left_Loop");
		}
	}

	/// <summary>
	/// Ends the ribbon sequence. A win plays the ending for the current camera side. A loss costs
	/// twice enemyDamage, and if that kills the player the state stays DiePlayer. Otherwise the
	/// state becomes RibbonEnd and Update resumes combat when the enemy's animation ends.
	/// </summary>
	public void EndRibbonAttack(bool isWin) {
		//ribbon_end
		playerFSM.Fsm.Event("ribbon_end");
		enemyFSM.Fsm.Event("ribbon_end");

		if(isWin) {

			if(CameraController.isCameraRight) {
				cameraController.PlayCinematicCamera("Anim_NPC_Attack_Ribbon_Win_Camera_Right_End");
			} else {
				cameraController.PlayCinematicCamera("Anim_NPC_Attack_Ribbon_Win_Camera_Left_End");
			}

			playerController.PlayAnimation("Anim_NPC_Attack_Ribbon_Tealc_Win_End");
			enemyController.PlayAnimation("Anim_NPC_Attack_Ribbon_Ghoaul_Win_End");
		} else {
			// enemyDamage 25 takes 50 life.
			lifePlayer -= enemyDamage*2;

			if(lifePlayer <= 0) {
				PlayerKilled();
				return;
			}

			if(CameraController.isCameraRight) {
				cameraController.PlayCinematicCamera("Anim_NPC_Attack_Ribbon_Lose_Camera_Right");
			} else {
				cameraController.PlayCinematicCamera("Anim_NPC_Attack_Ribbon_Lose_Camera_Left");
			}

			playerController.PlayAnimation("Anim_NPC_Attack_Ribbon_Tealc_Lose_End");
			enemyController.PlayAnimation("Anim_NPC_Attack_Ribbon_Ghoaul_Lose_End");
		}
		combatState = CombatState.RibbonEnd;
	}
	
	/// <summary>
	/// Plays one phase of the parry QTE. IDs 0 to 2 are its steps: with isPush the push cinematic
	/// and its on-screen prompt show, otherwise the normal cinematic plays. ID 3 is the finishing
	/// blow and -1 the failed QTE. isQTEPressed is cleared so PressQTE can record the next press.
	/// </summary>
	public void SetQTEAnim(int qte_ID, bool isPush) {
		panelInterface.enabled = false;

		enemyCharacter.transform.localPosition = Vector3.zero;
		isQTEPressed = false;

		GUI_QTE_0.SetActiveRecursively(false);
		GUI_QTE_1.SetActiveRecursively(false);
		GUI_QTE_2.SetActiveRecursively(false);
		
		if(qte_ID == 0) {
			if(isPush) {
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Camera_Push01");
				playerController.PlayAnimation("Anim_Cinematic_QTE_Tealc_Push01");
				enemyController.PlayAnimation("Anim_Cinematic_QTE_Jaffa_Push01");
				GUI_QTE_0.SetActiveRecursively(true);
			} else {
				playerFSM.Fsm.Event("StartAgain");
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Camera_Normal01");
				playerController.PlayAnimation("Anim_Cinematic_QTE_Tealc_Normal01");
				enemyController.PlayAnimation("Anim_Cinematic_QTE_Jaffa_Normal01");
			}
		} else if(qte_ID == 1) {
			if(isPush) {
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Camera_Push02");
				playerController.PlayAnimation("Anim_Cinematic_QTE_Tealc_Push02");
				enemyController.PlayAnimation("Anim_Cinematic_QTE_Jaffa_Push02");
				GUI_QTE_1.SetActiveRecursively(true);
			} else {
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Camera_Normal02");
				playerController.PlayAnimation("Anim_Cinematic_QTE_Tealc_Normal02");
				enemyController.PlayAnimation("Anim_Cinematic_QTE_Jaffa_Normal02");
			}
		} else if(qte_ID == 2) {
			if(isPush) {
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Camera_Push03");
				playerController.PlayAnimation("Anim_Cinematic_QTE_Tealc_Push03");
				enemyController.PlayAnimation("Anim_Cinematic_QTE_Jaffa_Push03");
				GUI_QTE_2.SetActiveRecursively(true);
			} else {
				
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Camera_Normal03");
				playerController.PlayAnimation("Anim_Cinematic_QTE_Tealc_Normal03");
				enemyController.PlayAnimation("Anim_Cinematic_QTE_Jaffa_Normal03");
			}
		} else if(qte_ID == 3) {
			// Records once that a QTE has been completed.
			if(!qteTutorialDone) {
				PlayerPrefs.SetInt("QteTutoDone", 1);
				PlayerPrefs.Save();
			}

			// The finishing blow deals triple damage: playerDamage 15 takes 45 life.
			lifeEnemy -= playerDamage*3;
			
			if(lifeEnemy <= 0) {
				enemyCharacter.transform.localPosition = enemyStartPos;
				EnemyKilled();
			} else {
				// BreakQTE makes Update resume combat when the player's ending animation is over.
				combatState = CombatState.BreakQTE;
				playerFSM.Fsm.Event("StartAgain");
				enemyFSM.Fsm.Event("StartAgain");
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Camera_End");
				playerController.PlayAnimation("Anim_Cinematic_QTE_Tealc_End");
				enemyController.PlayAnimation("Anim_Cinematic_QTE_Jaffa_End");
			}
		} else if(qte_ID == -1) { //YOU LOSE!
			
			combatState = CombatState.BreakQTE;
			playerFSM.Fsm.Event("StartAgain");
			enemyFSM.Fsm.Event("StartAgain");
			
			if(CameraController.isCameraRight) {
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Tealc_LOSE_CameraR");
			} else {
				cameraController.PlayCinematicCamera("Anim_Cinematic_QTE_Tealc_LOSE_CameraL");
			}
			
			playerController.PlayAnimation("Anim_Cinematic_QTE_Tealc_LOSE");
			enemyController.PlayAnimation("Anim_NPC_Idle");
			
			enemyCharacter.transform.localPosition = enemyStartPos;
		}
	}
	
	/// <summary>
	/// Records the player's press and hides every QTE prompt.
	/// </summary>
	public void PressQTE() {
		
		isQTEPressed = true;
	   
		GUI_QTE_0.SetActiveRecursively(false);
		GUI_QTE_1.SetActiveRecursively(false);
		GUI_QTE_2.SetActiveRecursively(false);
	}
	
	public void StopParticleGhoaulAttack() {
		fireGhoaulParticles.Stop(true);
	}
	
	/// <summary>
	/// Places the fire particles at the center (0), right (1) or left (2) anchor. Any other id
	/// keeps the last placement but still plays.
	/// </summary>
	public void StartParticleGhoaulAttack(int id) {
		if(id == 0) {
			fireGhoaulParticles.transform.position = fireGhoaulCenter.position;
			fireGhoaulParticles.transform.rotation = fireGhoaulCenter.rotation;
		} else if(id == 1) {
			fireGhoaulParticles.transform.position = fireGhoaulRight.position;
			fireGhoaulParticles.transform.rotation = fireGhoaulRight.rotation;
		} else if(id == 2) {
			fireGhoaulParticles.transform.position = fireGhoaulLeft.position;
			fireGhoaulParticles.transform.rotation = fireGhoaulLeft.rotation;
		}
		
		fireGhoaulParticles.Play(true);
		soundManager.StartEnemySpecialLoop();
	}
	
	/// <summary>
	/// Shows the tap prompt together with the particles.
	/// </summary>
	public void SetActiveSuckingParticles(bool activate) {
		
		GUI_TAPTAP.SetActiveRecursively(activate);
		
		if(activate) {
			suckingBallGhoaulParticle.Play(true);
		}
		else {
			suckingBallGhoaulParticle.Stop(true);
		}
	}

	public void StartSwipe() {
		soundManager.StartSwipe();
	}
	
	/// <summary>
	/// Records the level result and loads EndLevel. Survival scores by the rank reached, win or
	/// lose. A normal win scores three bonuses and unlocks the next level. A loss records failure
	/// with no bonuses. Each earned bonus is worth 100 XP.
	/// </summary>
	public void EndGame(bool isWin) {

		if(isSurvival) {
			// Float division: enemyLevel 32 gives rank 16, which earns the 5 and 15 thresholds
			// (+200 XP) but not 30.
			float rank = enemyLevel/2;

			bool tauri1 = (rank >= 5);
			bool tauri2 = (rank >= 15);
			bool tauri3 = (rank >= 30);

			LoadLevelInfo.SetTauri(tauri1, tauri2, tauri3, 0);

			int totalXP = PlayerPrefs.GetInt("PlayerExperience", 0);

			if(tauri1) {
				totalXP += 100;
			}

			if(tauri2) {
				totalXP += 100;
			}

			if(tauri3) {
				totalXP += 100;
			}

			PlayerPrefs.SetInt("PlayerExperience", totalXP);
			PlayerPrefs.Save();
		} else if(isWin) {
			LoadLevelInfo.SetLvlState(LoadLevelInfo.LevelState.Win);

			// Bonuses: finish at full life, use no blocks, and dodge at least five times per enemy
			// (a three-enemy level needs 15 dodges).
			bool tauri1 = (maxLifePlayer == lifePlayer);
			bool tauri2 = (statsBlocks == 0);
			bool tauri3 = (statsDodges >= statsNumJaffas*5);

			LoadLevelInfo.SetTauri(tauri1, tauri2, tauri3, statsNumJaffas*5);

			int totalXP = PlayerPrefs.GetInt("PlayerExperience", 0);

			if(tauri1) {
				totalXP += 100;
			}

			if(tauri2) {
				totalXP += 100;
			}

			if(tauri3) {
				totalXP += 100;
			}

			PlayerPrefs.SetInt("PlayerExperience", totalXP);

			// DiffLevelID holds the highest unlocked level and only rises. Winning levelID 4
			// stores 5 unless 5 or more is already stored.
			int maxLevelID = PlayerPrefs.GetInt("DiffLevelID", 0);

			levelID++;
			
			if(levelID > maxLevelID) {
				PlayerPrefs.SetInt("DiffLevelID", levelID);
			}

			PlayerPrefs.Save();
		} else {
			LoadLevelInfo.SetLvlState(LoadLevelInfo.LevelState.Failed);
			LoadLevelInfo.SetTauri(false,false,false, 0);
		}
		
		LoadLevelInfo.LoadNewLevel("EndLevel");
	}
	
	public void StartTutoParticles(SwipeType sType) {
		cameraController.StartTutoParticles(sType);
	}
	
	public void StopTutoParticles() {
		cameraController.StopTutoParticles();
	}
	
	/// <summary>
	/// Draws the next enemy attack id, building the bag on first use or when its Capacity is 1 or
	/// less.
	/// </summary>
	public int GetAttackID() {

		if(attackBag == null || attackBag.Capacity <= 1) {
			GenerateBag();
		}
		
		return attackBag.Next();
	}

	public void GenerateBag() {
		GenerateBag((int)enemyLevel);
	}
	
	/// <summary>
	/// The parameter hides the levelID field. At level 8 or below, bosses draw from 0, 2, 4, 11 and
	/// 12. Other enemies widen their pool with level: up to 3 gives 0, 2 and 4; 4 adds 1; 5 adds 3;
	/// 6 to 8 use 0 to 7; 9 to 13 add 8 to 10; above 13, 8 to 10 are added with 2 as the second
	/// argument.
	/// </summary>
	public void GenerateBag(int levelID) {
		
		attackBag = new URandom.ShuffleBagCollection<int>();
		
		if(IsBoss) {
			if(levelID <= 8) {
				attackBag.Add(0,3);
				attackBag.Add(2,3);
				attackBag.Add(4,3);//Master Attack
				for(int i = 11; i <= 12; i++) {
					attackBag.Add(i);//Daniel Attacks
				}
			} else {
				for(int i = 0; i <= 7; i++) {
					attackBag.Add(i,2);//Attacks
				}
				for(int i = 8; i <= 10; i++) {
					attackBag.Add(i,1);//Master Attack
				}
				for(int i = 11; i <= 12; i++) {
					attackBag.Add(i);//Daniel Attacks
				}
			}
		} else {
			//PUNHO NORMAL
			if(levelID <= 3) {
				attackBag.Add(0);
				attackBag.Add(2);
				attackBag.Add(4);
			} else if(levelID <= 4) {
				//ESPADA
				attackBag.Add(0);
				attackBag.Add(1);
				attackBag.Add(2);
				attackBag.Add(4);
			} else if(levelID <= 5) {
				//PUNHO E ESCUDOS
				attackBag.Add(0);
				attackBag.Add(1);
				attackBag.Add(2);
				attackBag.Add(3);
				attackBag.Add(4);
			} else if(levelID <= 8) {
				//POR CIMA
				for(int i = 0; i <= 7; i++) {
					attackBag.Add(i);
				}
			} else if(levelID <= 13) {
				//DANIEL
				for(int i = 0; i <= 7; i++) {
					attackBag.Add(i,1);
				}
				//CAVALEIRO
				for(int i = 8; i <= 10; i++) {
					attackBag.Add(i,1);
				}
			} else {
				//DANIEL ON FOGO
				for(int i = 0; i <= 7; i++) {
					attackBag.Add(i,1);
				}
				//CAVALEIRO
				for(int i = 8; i <= 10; i++) {
					attackBag.Add(i,2);
				}
			}
		}
	}
}
