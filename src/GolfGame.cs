/*
 * Runs a minigolf shooting minigame as a state machine. The flow goes from a start panel to mode
 * selection, then aiming, two oscillating meters for force and direction, the swing, following the
 * ball, and finally another shot or the score menu. SetState performs the entry actions for each
 * state, Update drives the per-state behaviour each frame, and UI buttons call the public methods
 * that advance the states. A shot is scored once the ball reports a collision: landing in the
 * stargate near the target scores, and a bullseye in hard mode relocates the target, which keeps
 * moving. Best scores are kept per mode in descending lists, and the top five of each are written
 * to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Order matters: Update compares stateMachine &gt;= WaitToFire, so WaitToFire and every later
/// state, PauseMenu and ScoreMenu included, keep moving the hard-mode target.
/// </summary>
public enum GolfStateMachine
{
    Start = 0,
    SelectMode,
    WaitToFire,
    Fire_FillForce,
    Fire_FillDirection,
    GoToFire,
    FollowBall,
    PauseMenu,
    ScoreMenu,
};
public class GolfGame : MonoBehaviour {
	public GameObject IngameScore;
	public UILabel IngameScoreText;
	
	public AudioClip GolfApplauseBoo;
	public AudioClip GolfApplauseLow;
	public AudioClip GolfApplauseHigh;
	public AudioClip GolfBallWall;
	public AudioClip GolfBallStargate;
	public AudioClip GolfHit;
	public AudioClip GolfHit2;
	public AudioClip GolfHit3;
	
	/// <summary>
	/// Set only by the SelectMode methods; it enables target movement and changes what each kind of
	/// hit scores.
	/// </summary>
	bool isHard;
	public GameObject scoreGUI;
	public GameObject lifeCounter;
	public GameMode gameMode;
	public int gameScore;
	public float gameScoreFollow;
	public GameObject textBullsEye;
	public GameObject textNiceShoot;
	public GameObject textFailed;
	GameObject textSelect;
	public GameObject bullsEyeBase;
	public GameObject bullsEyeBorder;
	float bullsEyeBorderDistance;
	Vector3 bullsEyeCenter;
	public GameObject returnToAppButton;
	
	public GameObject pauseButton;
	public GameObject pauseMenu;
	
	GameObject ballMarkerInstance;
	public GameObject ballMarker;
	public GameObject ballMarkerError;
	public GameObject cameraPos;
	Vector3 startCameraPos;
	public GameObject daniel;
	public GameObject selectModePanel;
	
	public GameObject startPanel;
	public GameObject fireArrow;
	public GolfStateMachine stateMachine;
	public GameObject forceMeter;
	public UIFilledSprite forceMeterFill;
	
	public GameObject arrowButtons;
	float basicAngle;
	/// <summary>
	/// Aiming limit in degrees on either side of basicAngle.
	/// </summary>
	public float maxExtraAngle = 13;
	float extraAngle;
	public GameObject fillDirection;
	public GameObject leftArrowFillDirection;
	public GameObject rightArrowFillDirection;
	Vector3 fillLeftPos;
	Vector3 fillRightPos;
	
	public int ballNumber; 
	int numHoles;
	/// <summary>
	/// True from mode selection until the first miss; an endless game ends when it becomes false.
	/// </summary>
	bool alwaysOnStargate;
	
	#region Data
	/// <summary>
	/// Both lists are kept in descending order, and only their first five entries are persisted.
	/// </summary>
	public List<int> bestScoreLife = new List<int>();
	
	public List<int> bestScoreForever = new List<int>();	
	#endregion
	
	/// <summary>
	/// Adding, sorting and then reversing puts the new score at its rank in descending order, e.g.
	/// [900,500,0,0,0] plus 700 gives [900,700,500,0,0,0]; the list keeps growing, but only the top
	/// five reach PlayerPrefs.
	/// </summary>
	void AddScoreLife(int score)
	{
		bestScoreLife.Add(score);
		bestScoreLife.Sort();
		bestScoreLife.Reverse();
		
		SetSavedScore();
	}
	
	void AddScoreForever(int score)
	{	
		bestScoreForever.Add(score);
		bestScoreForever.Sort();
		bestScoreForever.Reverse();
		
		SetSavedScore();
	}
	
	
	/// <summary>
	/// Reads indices 0 to 4 of both lists, so each list needs at least five entries; GetSavedScore,
	/// called from Start, adds five to each.
	/// </summary>
	void SetSavedScore()
	{
		Debug.Log("bestScoreLife "+bestScoreLife.Count);
		PlayerPrefs.SetInt("scoreLife1", bestScoreLife[0]);
		PlayerPrefs.SetInt("scoreLife2", bestScoreLife[1]);
		PlayerPrefs.SetInt("scoreLife3", bestScoreLife[2]);
		PlayerPrefs.SetInt("scoreLife4", bestScoreLife[3]);
		PlayerPrefs.SetInt("scoreLife5", bestScoreLife[4]);

		Debug.Log("bestScoreForever "+bestScoreForever.Count);
		PlayerPrefs.SetInt("scoreForever1", bestScoreForever[0]);
		PlayerPrefs.SetInt("scoreForever2", bestScoreForever[1]);
		PlayerPrefs.SetInt("scoreForever3", bestScoreForever[2]);
		PlayerPrefs.SetInt("scoreForever4", bestScoreForever[3]);
		PlayerPrefs.SetInt("scoreForever5", bestScoreForever[4]);
	
		PlayerPrefs.Save();
	}
	
	void GetSavedScore()
	{
		
		// PlayerPrefs.GetInt returns 0 for a key never saved, so a first run starts with five zero
		// scores per mode.
		bestScoreLife.Add(PlayerPrefs.GetInt("scoreLife1"));
		bestScoreLife.Add(PlayerPrefs.GetInt("scoreLife2"));
		bestScoreLife.Add(PlayerPrefs.GetInt("scoreLife3"));
		bestScoreLife.Add(PlayerPrefs.GetInt("scoreLife4"));
		bestScoreLife.Add(PlayerPrefs.GetInt("scoreLife5"));
		bestScoreLife.Sort();
		bestScoreLife.Reverse();
		
	
		bestScoreForever.Add(PlayerPrefs.GetInt("scoreForever1"));
		bestScoreForever.Add(PlayerPrefs.GetInt("scoreForever2"));
		bestScoreForever.Add(PlayerPrefs.GetInt("scoreForever3"));
		bestScoreForever.Add(PlayerPrefs.GetInt("scoreForever4"));
		bestScoreForever.Add(PlayerPrefs.GetInt("scoreForever5"));
		bestScoreForever.Sort();
		bestScoreForever.Reverse();
	}
	
	// Use this for initialization
	void Start () {
		isOldDevice = false;
		isHard = false;
		currentAngle = 0;
		currentDistance = 0;
		gameScore = 0;
		SetState(GolfStateMachine.Start);
		isLeftPressed = false;
		isRightPressed = false;
		// The arrow's starting yaw; aiming always sets the yaw to this value plus extraAngle.
		basicAngle = fireArrow.transform.eulerAngles.y;
		fillLeftPos = leftArrowFillDirection.transform.position;
		fillRightPos = rightArrowFillDirection.transform.position;
		// Registers FireBall against the Golf_Swing clip on daniel, the clip GoToFire plays, so
		// the ball launches only after the swing animation.
		OnEndClip.AddEvent(daniel, "Golf_Swing", gameObject, "FireBall", 1.0f);
		startCameraPos = cameraPos.transform.position;
		ballNumber = 0;
		numHoles = 0;
		
		ballMarkerInstance = null;
		
		// The radius is half of the base's height scaled by 0.67, e.g. a bounds height of 2 gives
		// 1.34 and a radius of 0.67. The distance to the border limits how far the target strays
		// from its centre.
		Vector3 bulEyeBaseScale = bullsEyeBase.renderer.bounds.size*0.67f;
		bullsEyeRadius = bulEyeBaseScale.y/2;
		bullsEyeBorderDistance = Vector3.Distance(bullsEyeBorder.transform.position, bullsEyeBase.transform.position);
		// The resting target position; every target move is an offset from it in y and z.
		bullsEyeCenter = bullsEyeBase.transform.position;
		GetSavedScore();
	}
	
	
	Vector3 collisionPoint;
	float collisionPointDistance;
	float bullsEyeRadius;
	float waitToReturnTimer;
	bool isOldDevice;
	// Update is called once per frame
	void Update () {
		if(stateMachine >= GolfStateMachine.WaitToFire)
		{
			// Chooses between radial oscillation and orbiting; both return at once unless in hard
			// mode.
			if(moveTargetPos)
			{
				MoveTargetPos();
			}else
			{
				MoveTargetAngle();
			}
		}
		switch(stateMachine)
		{
		case GolfStateMachine.Start:
			break;
		case GolfStateMachine.SelectMode:
			break;
		case GolfStateMachine.WaitToFire:
			UpdateWaitToFire();		
			break;
		case GolfStateMachine.Fire_FillForce:
			UpDate_FireFillForce();
			break;
		case GolfStateMachine.Fire_FillDirection:
			Update_FillDirection();
			break;
		case GolfStateMachine.GoToFire:
			// Keeps the return timer negative during the swing, so the countdown in FollowBall
			// stays idle until a collision sets it.
			waitToReturnTimer = -1;
			break;
		case GolfStateMachine.FollowBall:
			GolfBall golfBall = golfInstance.GetComponent<GolfBall>();
			if(!golfBall.collisionFound)
			{
				// Until the ball reports a collision, the camera anchor tracks the ball.
				cameraPos.transform.position = golfBall.transform.position;
			}else
			{
				// GoToFire hid the button, so it reappears on the first frame after a collision.
				// This lets the player skip the wait through BallButtonPressed, and it also starts
				// a 2-second countdown.
				if(!BallButton.active)
				{
					BallButton.SetActiveRecursively(true);	
					waitToReturnTimer = 2;
				}
				
				// A null marker means this shot is not yet scored; the marker created below makes
				// the scoring run once per shot.
				if(ballMarkerInstance == null)
				{
					collisionPoint = golfBall.collisionPoint;
					if(golfBall.insideStargate)
						collisionPoint.x = bullsEyeBase.transform.position.x;
					collisionPointDistance = Vector3.Distance(collisionPoint, bullsEyeBase.transform.position);
					
					
					if(golfBall.insideStargate)
					{
						// A bullseye adds 1000, or 2000 in hard mode, and counts a hole. A
						// stargate hit outside the radius adds 200 in normal mode and nothing in
						// hard mode.
						if(collisionPointDistance <= bullsEyeRadius)
						{
							numHoles++;
							if(isHard)
								gameScore+=2000;
							else
								gameScore+=1000;
							textSelect = textBullsEye;
							iTween.Stab(gameObject, GolfApplauseHigh, 1.0f);
							
						}else
						{
							if(!isHard)
								gameScore+=200;
							textSelect = textNiceShoot;
							iTween.Stab(gameObject, GolfApplauseLow, 1.0f);
						}
						
						// Lifts the marker 0.15 above the hit point.
						collisionPoint.y+= 0.15f;
						ballMarkerInstance = (GameObject)Instantiate(ballMarker, collisionPoint, Quaternion.identity);
						iTween.Stab(gameObject, GolfBallStargate, 0);
					}else
					{
						iTween.Stab(gameObject, GolfBallWall, 0);
						iTween.Stab(gameObject, GolfApplauseBoo, 1.0f);
						gameScore+=0;
						textSelect = textFailed;
						// A miss clears alwaysOnStargate, which ends an endless game in
						// EndFollowBall.
						alwaysOnStargate = false;
						collisionPoint.y+= 0.15f;
						ballMarkerInstance = (GameObject)Instantiate(ballMarkerError, collisionPoint, Quaternion.identity);
					}
					
					textSelect.SetActiveRecursively(true);		
				}
				
				// When the countdown reaches zero, EndFollowBall picks the next state.
				if(waitToReturnTimer >= 0)
				{	
					waitToReturnTimer -= Time.deltaTime;
					
					if(waitToReturnTimer <= 0)
					{
						EndFollowBall();
						
					}
				}	
			}
			break;
		}
		
		// The displayed score springs toward gameScore and snaps to it once within 2. When
		// gameScore falls, as on the reset to 0, the second check snaps the display down at once.
		if(gameScoreFollow < gameScore)
			gameScoreFollow = NGUIMath.SpringLerp(gameScoreFollow, gameScore, 9, Time.deltaTime);
		
		if(gameScoreFollow >= gameScore-2)
			gameScoreFollow = gameScore;
		
		IngameScoreText.text = string.Empty+Mathf.FloorToInt(gameScoreFollow);
	}
	
	float currentAngle;
	float currentDistance;
	bool currentDistanceDirUp;
	bool moveTargetPos;
	/// <summary>
	/// Moves currentDistance between minus and plus the border distance at 1 unit per second along
	/// currentAngle, passing through the centre. Overshoot is reflected: with a distance of 1, a
	/// value of 1.02 becomes 0.98 and heads down. The polar offset is applied to y and z, and x is
	/// kept.
	/// </summary>
	void MoveTargetPos()
	{
		if(!isHard)
			return;
		float speed = 1*Time.deltaTime;
		float distance = bullsEyeBorderDistance;
		if(currentDistanceDirUp)
		{
			currentDistance += speed;
			if(currentDistance >= distance)
			{
				currentDistanceDirUp = false;
				currentDistance = distance- (currentDistance-distance);
			}
		}else
		{
			currentDistance-= speed;
			if(currentDistance <= -distance)
			{
				currentDistance = -distance-(currentDistance+distance);
				currentDistanceDirUp = true;
			}
		}
		
		Vector2 vector = new Vector2(currentDistance*Mathf.Cos(currentAngle*Mathf.Deg2Rad), currentDistance*Mathf.Sin(currentAngle*Mathf.Deg2Rad));
		Vector3 newPos = new Vector3(bullsEyeBase.transform.position.x, bullsEyeCenter.y+vector.y, bullsEyeCenter.z+vector.x);
		bullsEyeBase.transform.position = newPos;
	}
	
	/// <summary>
	/// Orbits the target around bullsEyeCenter at 50 degrees per second at the fixed radius
	/// currentDistance, wrapping the angle past 360.
	/// </summary>
	void MoveTargetAngle()
	{
		if(!isHard)
			return;
		float angleSpeed = 50.0f;
		float speed =  angleSpeed * Time.deltaTime;
		currentAngle +=speed;
		if(currentAngle > 360)
			currentAngle -= 360.0f;
		
		Vector2 vector = new Vector2(currentDistance*Mathf.Cos(currentAngle*Mathf.Deg2Rad), currentDistance*Mathf.Sin(currentAngle*Mathf.Deg2Rad));
		Vector3 newPos = new Vector3(bullsEyeBase.transform.position.x, bullsEyeCenter.y+vector.y, bullsEyeCenter.z+vector.x);
		bullsEyeBase.transform.position = newPos;
	}
	
	float lastHoleNum = -1;
	/// <summary>
	/// Acts only when numHoles has risen since the last call. Each new bullseye therefore relocates
	/// the target and toggles between oscillating and orbiting, while misses and near shots leave
	/// it alone. It is called on every entry to WaitToFire.
	/// </summary>
	void RandomTargetPos()
	{
		if(numHoles == 0)
			return;
		if(lastHoleNum == numHoles)
		{
			return;
		}
		
		moveTargetPos = !moveTargetPos;
		lastHoleNum = numHoles;
		
		Random.seed = (int)(Random.value*10000);
		//giveme a target position diferrent from center
		float distance = Random.Range(0.0f, bullsEyeBorderDistance);
		
		float nextAngle = Random.Range(0.0f, 359.0f);
		
		
		currentAngle = nextAngle;
		currentDistance = distance;
		//find the next pos;
		Vector2 vector = new Vector2(distance*Mathf.Cos(nextAngle*Mathf.Deg2Rad), distance*Mathf.Sin(nextAngle*Mathf.Deg2Rad));
		Vector3 newPos = new Vector3(bullsEyeBase.transform.position.x, bullsEyeCenter.y+vector.y, bullsEyeCenter.z+vector.x);
		bullsEyeBase.transform.position = newPos;
	}
	
	/// <summary>
	/// Runs the entry actions of the new state before storing it, so code inside each case still
	/// sees the previous stateMachine.
	/// </summary>
	void SetState(GolfStateMachine newStateMachine)
	{
		switch(newStateMachine)
		{
		case GolfStateMachine.Start:
			
			pauseButton.SetActiveRecursively(false);
			startPanel.SetActiveRecursively(true);
			fillDirection.SetActiveRecursively(false);
			BallButton.SetActiveRecursively(false);
			selectModePanel.SetActiveRecursively(false);
			forceMeter.SetActiveRecursively(false);
			arrowButtons.SetActiveRecursively(false);
			break;
		case GolfStateMachine.SelectMode:
			pauseButton.SetActiveRecursively(false);
			
			returnToAppButton.SetActiveRecursively(true);
			
			// Entering mode selection resets the whole game: score, hole and ball counts, target
			// position and movement.
			gameScore = 0;
			scoreGUI.SetActiveRecursively(false);
			alwaysOnStargate = true;
			lifeCounter.SetActiveRecursively(false);
			selectModePanel.SetActiveRecursively(true);
			startPanel.SetActiveRecursively(false);
			if(textSelect != null)
			textSelect.SetActiveRecursively(false);
			if(ballMarkerInstance != null)
				NGUITools.Destroy(ballMarkerInstance);
			ballMarkerInstance = null;
			cameraPos.transform.position = startCameraPos;
			daniel.animation.CrossFade("Golf_Idle", 0.2f);
			numHoles = 0;
			ballNumber = 0;
			lastHoleNum = 0;
			
			bullsEyeBase.transform.position = bullsEyeCenter;
			// Starting true means the first bullseye's RandomTargetPos flips it to false. The
			// target then orbits after the first hole, oscillates after the second, and alternates
			// from there.
			moveTargetPos = true;
			currentAngle = 0;
			currentDistance = 0;
			
			IngameScore.SetActiveRecursively(false);
			BallButton.SetActiveRecursively(false);
			forceMeter.SetActiveRecursively(false);
			arrowButtons.SetActiveRecursively(false);
			fillDirection.SetActiveRecursively(false);
			break;
		case GolfStateMachine.WaitToFire:
			returnToAppButton.SetActiveRecursively(false);
			IngameScore.SetActiveRecursively(true);
			RandomTargetPos();
			if(gameMode == GameMode.lifes)
				lifeCounter.SetActiveRecursively(true);
			if(textSelect!= null)
				textSelect.SetActiveRecursively(false);
			
			pauseButton.SetActiveRecursively(true);
			
			if(ballMarkerInstance != null)
				NGUITools.Destroy(ballMarkerInstance);
			ballMarkerInstance = null;
			
			daniel.animation.CrossFade("Golf_Idle", 0.2f);
			cameraPos.transform.position = startCameraPos;
		
			// Replaces any previous ball with a fresh one on the arrow.
			CreateBall();
			BallButton.SetActiveRecursively(true);
			selectModePanel.SetActiveRecursively(false);
			arrowButtons.SetActiveRecursively(true);
			isLeftPressed = false;
			isRightPressed = false;
			break;
		case GolfStateMachine.Fire_FillForce:
			currentForcePercent = 0;
			isForceUp = true;
			forceMeter.SetActiveRecursively(true);
			arrowButtons.SetActiveRecursively(false);
			break;
		case GolfStateMachine.Fire_FillDirection:
			fillDirectionPercent = 0;
			isFillDirectionUp = true;
			fillDirection.SetActiveRecursively(true);
			leftArrowFillDirection.transform.position = fillLeftPos;
			break;
		case GolfStateMachine.GoToFire:
			BallButton.SetActiveRecursively(false);
			daniel.animation.CrossFade("Golf_Swing", 0.2f);
			fillDirection.SetActiveRecursively(false);
			forceMeter.SetActiveRecursively(false);
			break;
		case GolfStateMachine.FollowBall:
			break;
		case GolfStateMachine.PauseMenu:
			pauseButton.SetActiveRecursively(false);
			pauseMenu.SetActiveRecursively(true);
			break;
		case GolfStateMachine.ScoreMenu:
			BallButton.SetActiveRecursively(false);
			// The score is stored and saved before scoreGUI is enabled, so a score display enabled
			// with it sees the new entry.
			if(gameMode == GameMode.lifes)
				AddScoreLife(gameScore);
			else if(gameMode == GameMode.forever)
				AddScoreForever(gameScore);
			lifeCounter.SetActiveRecursively(false);
			if(textSelect!= null)
				textSelect.SetActiveRecursively(false);
			if(ballMarkerInstance != null)
				NGUITools.Destroy(ballMarkerInstance);
			ballMarkerInstance = null;
			cameraPos.transform.position = startCameraPos;
			daniel.animation.CrossFade("Golf_Idle", 0.2f);
			scoreGUI.SetActiveRecursively(true);
			break;
		}
		stateMachine = newStateMachine;
		
	}
	
	
	void OnGUI()
	{
		
	}
	
	
	public GameObject golfPrefab;	
	private GameObject golfInstance;
	public GameObject BallButton;
	float fillDirectionPercent;
	bool isFillDirectionUp;
	
	public void CreateBall()
	{
		if(golfInstance != null)
		{
			Destroy(golfInstance);
			
		}
		Vector3 pos = fireArrow.transform.position;
		pos.y += 0.1f;
		// The ball spawns 0.1 above the arrow with the arrow's rotation and is given the arrow as
		// its direction object.
		golfInstance = Instantiate(golfPrefab, pos, fireArrow.transform.rotation) as GameObject;
		golfInstance.GetComponent<GolfBall>().dirObj = fireArrow;
	}
	
	/// <summary>
	/// One button steps the aiming sequence from WaitToFire to force, then direction, then
	/// GoToFire. During FollowBall it ends the wait early, and in other states it does nothing.
	/// </summary>
	public void BallButtonPressed()
	{
		if(stateMachine == GolfStateMachine.WaitToFire)
		{
			SetState(GolfStateMachine.Fire_FillForce);	
		}else if(stateMachine == GolfStateMachine.Fire_FillForce)
		{
			SetState(GolfStateMachine.Fire_FillDirection);
		}else if(stateMachine == GolfStateMachine.Fire_FillDirection)
		{
			SetState(GolfStateMachine.GoToFire);
		}else if(stateMachine == GolfStateMachine.FollowBall)
		{
			EndFollowBall();
		}
		
	}
	
	void EndFollowBall()
	{
		// Counts finished shots. In lifes mode the fifth shot ends the game, and in forever mode
		// only a miss does.
		ballNumber+=1;
		
		bool endGame = false;
		
		if(gameMode == GameMode.lifes)
		{
			if(ballNumber == 5)
			{
				endGame = true;
			}
		}else if(gameMode == GameMode.forever )
		{
			if(!alwaysOnStargate)
			{
				endGame = true;
			}
		}
		
		if(endGame)
		{
			SetState(GolfStateMachine.ScoreMenu);
		}else
		{
			SetState(GolfStateMachine.WaitToFire);
		}
		
	}
	
	public void BallButtonReleased()
	{
		
	}
	
	public void FireBall()
	{
		int randomSound = Random.Range(0,3);
		if(randomSound == 0)
			iTween.Stab(gameObject, GolfHit, 0);
		else if(randomSound == 1)
			iTween.Stab(gameObject, GolfHit2, 0);
		else
			iTween.Stab(gameObject, GolfHit3, 0);

		Vector3 originalAngles = fireArrow.transform.eulerAngles;
		Vector3 euler = originalAngles;
		// The direction meter tilts the yaw by ±5 degrees; e.g. 0.8 adds 3.
		euler.y += (fillDirectionPercent-0.5f)*10.0f;
		fireArrow.transform.eulerAngles = euler;
		// The force is 24 + 10.2 × currentForcePercent, ranging from 24 to 34.2; e.g. 0.5 gives
		// 29.1.
		float force = 24+(34-23.8f)*currentForcePercent;
		golfInstance.GetComponent<GolfBall>().FireBall(force, fireArrow.transform.right);
		// Restoring the yaw after taking the direction keeps the tilt from piling up across shots.
		fireArrow.transform.eulerAngles = originalAngles;
		SetState(GolfStateMachine.FollowBall);
	}
	
	public void SelectModeNormal()
	{
		isHard = false;
		gameMode = GameMode.lifes;
		SetState(GolfStateMachine.WaitToFire);
	}
	
	public void SelectModeNormalHard()
	{
		isHard = true;
		gameMode = GameMode.lifes;
		SetState(GolfStateMachine.WaitToFire);
	}
	
	public void SelectModeEndless()
	{
		isHard = false;
		gameMode = GameMode.forever;
		SetState(GolfStateMachine.WaitToFire);
	}
	
	public void SelectModeEndlessHard()
	{
		isHard = true;
		gameMode = GameMode.forever;
		SetState(GolfStateMachine.WaitToFire);
	}
	
	public void StartButtonPressed()
	{
		SetState(GolfStateMachine.SelectMode);
	}
	
	/// <summary>
	/// Ping-pongs between 0 and 1 at 1.5 per second, reflecting overshoot (1.03 becomes 0.97), and
	/// slides the marker between the two stored arrow positions.
	/// </summary>
	public void Update_FillDirection()
	{
		float speed = Time.deltaTime*1.5f;
		if(isFillDirectionUp)
		{
			fillDirectionPercent += speed;
			if(fillDirectionPercent >= 1)
			{
				fillDirectionPercent = 1-(fillDirectionPercent-1);
				isFillDirectionUp = false;
			}
		}else
		{
			fillDirectionPercent -= speed;
			if(fillDirectionPercent <= 0)
			{
				fillDirectionPercent = -fillDirectionPercent;
				isFillDirectionUp = true;
			}
		}
		leftArrowFillDirection.transform.position = Vector3.Lerp(fillLeftPos, fillRightPos, fillDirectionPercent);
	
	}
	
	public float currentForcePercent;
	bool isForceUp;
	void UpDate_FireFillForce()
	{
		// At 0.4 per second, one sweep from 0 to 1 takes 2.5 seconds.
		float speed = Time.deltaTime*0.4f;
		if(isForceUp)
		{
			currentForcePercent += speed;
			if(currentForcePercent >= 1)
			{
				currentForcePercent = 1-(currentForcePercent-1);
				isForceUp = false;
			}
		}else
		{
			currentForcePercent -= speed;
			if(currentForcePercent <= 0)
			{
				currentForcePercent = -currentForcePercent;
				isForceUp = true;
			}
		}
		// Maps 0 to 1 onto a fill of 0.57 to 0.89.
		forceMeterFill.fillAmount = Mathf.Lerp(0.57f, 0.89f, currentForcePercent);
	}
	
	bool isLeftPressed;
	bool isRightPressed;
	/// <summary>
	/// A held button turns the aim at 10 degrees per second, clamped to ±maxExtraAngle. extraAngle
	/// carries over between shots.
	/// </summary>
	void UpdateWaitToFire()
	{
		float speed = Time.deltaTime*10;
		if(isLeftPressed)
		{
			extraAngle-=speed;
		}else if(isRightPressed)
		{
			extraAngle+=speed;
		}
		extraAngle = Mathf.Clamp(extraAngle, -maxExtraAngle, maxExtraAngle);
		
		Vector3 newAngle = fireArrow.transform.eulerAngles;
		newAngle.y = basicAngle + extraAngle;
		fireArrow.transform.eulerAngles = newAngle;
	}
	
	
	public void MoveLeftPress()
	{
		// Each press clears the opposite flag, so only one direction is active at a time.
		isLeftPressed = true;	
		isRightPressed = false;
	}
	
	public void MoveLeftReleased()
	{
		isLeftPressed = false;
	}
	
	
	public void MoveRightPress()
	{
		isRightPressed = true;
		isLeftPressed = false;
	}
	
	public void MoveRightReleased()
	{
		isRightPressed = false;
	}
	
	public void PausePressed()
	{
		// Pausing returns to mode selection, which resets the current game.
		SetState(GolfStateMachine.SelectMode);
	}
	
	public void ReturnToApp()
	{
		Application.LoadLevel("SpecialMenu");
	}
	
	public void Pause_Continue()
	{
		Time.timeScale = 1;
		// Sets the field directly, which skips SetState's entry actions, and restores normal time
		// scale.
		stateMachine = GolfStateMachine.Start;
		pauseButton.SetActiveRecursively(true);
		pauseMenu.SetActiveRecursively(false);
	}
	
	public void ScoreContinuePressed()
	{
		SetState(GolfStateMachine.SelectMode);
	}
}
