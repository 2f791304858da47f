/*
 * Drives a first-person camera that sits on a walking character steered by a NavMeshAgent, turning
 * touch input into camera rotation and movement orders. Each LateUpdate snaps the camera to the
 * character, runs the Wait/Drag touch state machine, moves and aims toward a selected interactive
 * object, clamps the angles and sets the head-bob speed. A tap ends in SendCharToPos, which resets
 * the shared timers that WaitUpdate and SelectedObjUpdate count down. Fade callbacks from iTween
 * move the player out of the elevator sequence into the Walk state.
 */
using System;
using UnityEngine;

public class Camera_PointAndGo : MonoBehaviour {
	/// <summary>
	/// Seconds of follow delay. timerToStartFollow uses its sign: a positive value counts down
	/// before the camera auto-follows, and a negative value is the duration of the
	/// rotate-to-character tween, counted up to 0.
	/// </summary>
	private const float k_CAM_TIMETOSTARTFOLLOW_ONPATH = 0.5f;
	private const float k_CAM_TIMETOSTARTFOLLOW = 2.0f;
	private const float k_CAM_TIMETOFOLLOW = 2.0f;
	/// <summary>
	/// World distance from the agent's destination within which the camera starts looking at the
	/// selected object and the approach tween takes over.
	/// </summary>
	private const float k_SELECTOBJ_DISTANCETOLOOK = 1.0f;
	
	public	Transform startArcadePosition;
	
	public GameObject elevator;
	
	/// <summary>
	/// Angle after the previous clamp; CheckCameraLimits uses it to pick which vertical limit to
	/// snap to.
	/// </summary>
	private Vector3 camLastAngle;
	private Transform elevatorGoto;
	
	public Transform navArrow;
	public GameObject charToFollow;
	
	[HideInInspector]
	public NavMeshAgent charToFollowNMAgent;
	
	/// <summary>
	/// Vertical limits mark the pitch band that is blocked. The max is changed to 330 on the first
	/// clamp, so pitch between 30 and 330 is not allowed.
	/// </summary>
	private float camMinVerticalLimit = 30.0f;
	private float camMaxVerticalLimit = -30.0f;
	/// <summary>
	/// Yaw range allowed while in the Elevator game state.
	/// </summary>
	private float camMinHorizontalLimitElevator = 165.0f;
	private float camMaxHorizontalLimitElevator = 195.0f;
	
	public float camHorizontalAngle = 0.0f;
	public float camVerticalAngle = 0.0f;
	
	public float hSliderValue = 1.0f;
	public float hSliderValue2 = 1.0f;
	
	public Vector3 camStartAngle;
	public PGStateMachine currentState;
	private Vector2 startTouchPoint;
	
	public Vector2 momentumScale = Vector2.one;
	private float momentumAmount = 90.0f;
	public Vector3 mMomentum = Vector3.zero;
	private Vector3 camRotationLastFrame;
	
	/// <summary>
	/// See the follow constants for what the sign of this value means.
	/// </summary>
	public float timerToStartFollow = 0.0f;
	
	InteractiveObject selectedObj;
	[HideInInspector]
	public InteractiveObject camObjObject;

	private AnimationState headBobAnim;
	public bool isLookingToObj;
	public bool isGoingToObj;
	public float lookingToObjTimer;
	public float moveToObjTimer;
	
	float changeFOVTimer;
	float startFOV;
	float endFOV;
	
	/// <summary>
	/// Restarts the field-of-view lerp that LateUpdate runs from the current value to _endFOV.
	/// </summary>
	public void ChangeFov(float _endFOV){
		startFOV = camera.fieldOfView;
		endFOV = _endFOV;
		changeFOVTimer = 0;
	}
	
	/*************************/
	
	void	Start () {
		// Set to 1 so that LateUpdate runs no FOV lerp until ChangeFov is called.
		changeFOVTimer = 1;
		iTween.Init(gameObject);
		
		isLookingToObj 	= false;
		isGoingToObj 	= false;
		// The character's grandparent must carry the NavMeshAgent, or this line and every later
		// use of the agent fails.
		charToFollowNMAgent = charToFollow.transform.parent.parent.GetComponent<NavMeshAgent>();
		charToFollowNMAgent.updateRotation = false;
		
		currentState = PGStateMachine.Wait;
		
		hSliderValue2 = camera.fieldOfView;
		
		timerToStartFollow = 0;
		camLastAngle = transform.eulerAngles;

		selectedObj = null;
		camObjObject = null;
		
		headBobAnim = charToFollow.animation["CameraBob"];
		
		// When returning from the arcade machine, the player is placed at the stored spot, the
		// elevator is pushed 100000 units up out of the scene and any agent path is dropped.
		if(GlobalVars.returnFromArcadeMachine){
			Transform gameObjectPlayer = Global.Instance.gameParams.Player.transform.parent.parent.gameObject.transform;
			gameObjectPlayer.position = startArcadePosition.position;
			gameObjectPlayer.eulerAngles = startArcadePosition.eulerAngles;
			
			Vector3 elevatorPos = elevator.transform.position;
			elevatorPos.y += 100000;
			elevator.transform.position = elevatorPos;
			
			charToFollowNMAgent.Stop();
			charToFollowNMAgent.ResetPath();
		}else{
			if(Global.Instance.gameParams.showElevator){
				GameManager.stateMachine = GameStateMachine.Elevator;
				
				Elevator elev = (Elevator)FindObjectOfType(typeof(Elevator));
				if(elev!=null){
					elev.ElevatorStart();
				}
				
				CameraFadeIn();
			}else{
				Vector3 elevatorPos = elevator.transform.position;
				elevatorPos.y += 100000;
				elevator.transform.position = elevatorPos;
			}
		}
		
		// Cleared so only the first Start after the return takes the arcade branch.
		GlobalVars.returnFromArcadeMachine = false;
	}
	
	/********/
	
	void	CameraFadeIn(){
		iTween.CameraFadeAdd(); 
		iTween.CameraFadeFrom(iTween.Hash("amount", 1, "time", 1, "oncomplete", "FadeInComplete", "oncompletetarget", gameObject));
	}
	
	void	FadeInComplete(){
		iTween.CameraFadeDestroy();
	}
	
	/********/
	
	public void CameraFadeOut(Transform GoToDummyPosition){
		// The target is stored for TeleportPlayer, which FadeOutComplete runs once this two-second
		// fade ends.
		elevatorGoto = GoToDummyPosition;
		iTween.CameraFadeAdd(); 
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time",2, "oncomplete", "FadeOutComplete", "oncompletetarget", gameObject));
	}
	
	void	FadeOutComplete(){
		iTween.CameraFadeAdd();
		// A second fade is chained and FadeOutComplete2 destroys the fade object at its end.
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 1.0f, "oncomplete", "FadeOutComplete2", "oncompletetarget", gameObject));

		Global.Instance.gameParams.camera2D.gameObject.active = false;
		Global.Instance.gameParams.Player.gameObject.active = false;

		// The player and the 2D camera are turned off, and agent position and rotation sync is
		// paused, while the root is moved, then all of these are turned back on.
		charToFollowNMAgent.updatePosition = false;
		charToFollowNMAgent.updateRotation = false;
		TeleportPlayer();
		Global.Instance.gameParams.camera2D.gameObject.active = true;
		Global.Instance.gameParams.Player.gameObject.active = true;
		charToFollowNMAgent.updatePosition = true;
		charToFollowNMAgent.updateRotation = true;

		timerToStartFollow = 0;
		GameManager.stateMachine = GameStateMachine.Walk;
		
		//Deactive the elevator and activate the player
		navArrow.gameObject.SetActiveRecursively(true);
		
		Vector3 elevatorPos = elevator.transform.position;
		elevatorPos.y += 100000;
		elevator.transform.position = elevatorPos;
	}
	
	void	FadeOutComplete2(){
		iTween.CameraFadeDestroy();
	}
	
	void	TeleportPlayer(){
		Transform gameObjectPlayer = Global.Instance.gameParams.Player.transform.parent.parent.gameObject.transform;
		
		gameObjectPlayer.position = elevatorGoto.position;
		gameObjectPlayer.localEulerAngles = elevatorGoto.eulerAngles;
	}
	
	/********/

	void	CalculateCamAngles(){
		// Edge-to-edge viewport rays give the horizontal and vertical view angles in degrees,
		// which DragUpdate uses so that a full-screen swipe turns about one view width.
		Ray ray = camera.ViewportPointToRay(new Vector3(0.0f,0.5f,0));
		Ray ray2 = camera.ViewportPointToRay(new Vector3(1.0f,0.5f,0));
		
		camHorizontalAngle = Vector3.Angle(ray.direction,ray2.direction);
		
		Ray ray3 = camera.ViewportPointToRay(new Vector3(0.5f,1.0f,0));
		Ray ray4 = camera.ViewportPointToRay(new Vector3(0.5f,0.0f,0));
		camVerticalAngle = Vector3.Angle(ray3.direction,ray4.direction);
		
		if( GameManager.stateMachine != GameStateMachine.Elevator ){
			
			// Outside the elevator, a stopped or pathless character takes the camera's yaw, so
			// walking starts in the direction being looked at.
			if( charToFollowNMAgent.velocity.magnitude <= 0.01f || !charToFollowNMAgent.hasPath){
				Vector3 newEulerAngle = charToFollowNMAgent.transform.eulerAngles;
				newEulerAngle.y = transform.eulerAngles.y;
				charToFollowNMAgent.transform.eulerAngles = newEulerAngle;
			}
		}
	}
	
	/*********************/
	
	void	LateUpdate () {
		if(changeFOVTimer < 1){
			// At three times delta time the FOV lerp takes about a third of a second.
			changeFOVTimer += Time.deltaTime * 3;
			camera.fieldOfView = Mathf.Lerp(startFOV,endFOV,changeFOVTimer);
		}
		
		// In Clip state only the FOV lerp runs and the camera leaves the character alone.
		if( GameManager.stateMachine == GameStateMachine.Clip ){
			return;
		}
		
		CalculateCamAngles();
		
		transform.position = charToFollow.transform.position;
		
		SMUpdate();
		
		SelectedObjUpdate();
		
		CheckCameraLimits();
		
		CameraBoob();
		
		// An interest point that is selected is kept in camObjObject, and DisableThisFrame is
		// called on it every frame until a drag or a floor tap clears it.
		if(selectedObj != null && selectedObj.iType == InteractiveType.Interestpoint){
			camObjObject = selectedObj;
		}
		
		if(camObjObject != null){
			camObjObject.DisableThisFrame();
		}
	}
	
	void	CameraBoob(){
		// The bob animation plays at the fraction of full agent speed, e.g. velocity 1.5 at speed
		// 3 gives half speed.
		float speedPercent = charToFollowNMAgent.velocity.magnitude/charToFollowNMAgent.speed;
		headBobAnim.speed = speedPercent;
	}
	
	void	SelectedObjUpdate(){
		if(selectedObj == null){
			return;
		}
		
		// Once the approach tween has started, the agent's own path is dropped so that it does not
		// fight iTween.
		if(isGoingToObj && charToFollowNMAgent.hasPath){
			charToFollowNMAgent.Stop();
			charToFollowNMAgent.ResetPath();
		}
		
		
		if(moveToObjTimer > 0){
			if(
				Vector3.Distance(charToFollowNMAgent.destination,charToFollowNMAgent.transform.position) <= k_SELECTOBJ_DISTANCETOLOOK
				|| isGoingToObj ){
				
				// Runs once per approach: the tween time is distance over 60% of current speed,
				// e.g. 0.9 units at speed 3 gives 0.9/1.8 = 0.5 s. It is used only when shorter
				// than lookingToObjTimer.
				if(!isGoingToObj){
					float distance = Mathf.Abs(Vector3.Distance(charToFollowNMAgent.transform.position,charToFollowNMAgent.destination));
					float vel = charToFollowNMAgent.velocity.magnitude * 0.6f;
					float newMoveToObjTimer = distance / vel;
					if(newMoveToObjTimer < lookingToObjTimer){
						moveToObjTimer = newMoveToObjTimer;
					}
				}
				
				isGoingToObj = true;
				
				if(moveToObjTimer < 0){
					moveToObjTimer = 0;
				}else{

					iTween.MoveUpdate(charToFollowNMAgent.gameObject,iTween.Hash("position", charToFollowNMAgent.destination, "time", moveToObjTimer));
					
					moveToObjTimer -= Time.deltaTime;
				}
				
			}
		}
		
		// The object's menu opens only after both the move and look tweens have started and their
		// timers have run out, and then the selection is cleared.
		if(selectedObj.CanShowMenu)
		{
			bool isCamLooking = IsCameraFocusingOnObj();
			
			if(isGoingToObj && isLookingToObj && !isCamLooking){
				selectedObj.CallInterObjMenu();
				selectedObj = null;
			}
		}
	}
	
	bool IsCameraFocusingOnObj()
	{
		// True while either the look tween or the move tween still has time left. While it is
		// true, a swipe does not start a drag.
		if( (isLookingToObj && lookingToObjTimer > 0) || (isGoingToObj && moveToObjTimer > 0) ){
			return true;
		}
		
		return false;
	}
	
	void SMUpdate(){
		
		// Touch control runs only in the Walk and Elevator game states.
		if(GameManager.stateMachine != GameStateMachine.Walk && GameManager.stateMachine != GameStateMachine.Elevator)
			return;
		
		switch( currentState)
		{
		case PGStateMachine.Wait:
			WaitUpdate();
		break;
		case PGStateMachine.Drag:
			DragUpdate();
		break;
		}
		
		
	}
	
	void SMStart(PGStateMachine newState){
		// Actions taken on leaving the current state: leaving Wait clears the follow timer, and
		// leaving Drag starts the two-second wait before the camera follows again.
		switch (currentState) {
		case PGStateMachine.Wait:
			timerToStartFollow = 0;
			break;
		case PGStateMachine.Drag:
			timerToStartFollow = k_CAM_TIMETOSTARTFOLLOW;
			break;
		}
		
		currentState = newState;
		
		switch(newState)
		{
		// Entering Drag records the base angle that DragUpdate adds its swipe offset to, and
		// clears the momentum.
		case PGStateMachine.Drag:
			mMomentum = Vector3.zero;
			camStartAngle = transform.eulerAngles;
			camRotationLastFrame = Vector3.zero;
			break;
		}
	}
	
	public void SendCharToPos(Vector3 endPos){
		
		// Every new order restarts the look (1 s) and approach (0.7 s) timers and clears both
		// phase flags.
		lookingToObjTimer = 1.0f;
		moveToObjTimer = 0.7f;
		
		isLookingToObj 	= false;
		isGoingToObj 	= false;
		
		charToFollowNMAgent.updatePosition = true;
		
    	charToFollowNMAgent.SetDestination(endPos);
		
		navArrow.position = charToFollowNMAgent.destination;
		
		// Negative, so the camera turns to the character's heading at once over two seconds.
		timerToStartFollow = -k_CAM_TIMETOSTARTFOLLOW;
	}
	
	public void SendCharToInteractive(InteractiveObject objToGo,Vector3 endPos){
		selectedObj = objToGo;
		SendCharToPos(endPos);
	}
	
	void WaitUpdate(){
		if(GameManager.stateMachine == GameStateMachine.Exit){
			return;
		}
		
		// Any finger on screen stops the spin left over from the last drag.
		if(TouchControl.fingers[0] != null){
			
			mMomentum = Vector3.zero;
			
			// A move larger than 0.0245 in viewport units counts as a drag rather than a tap.
			if(TouchControl.fingers[0].phase == TouchPhase.Moved 
				&& Vector2.Distance( TouchControl.fingers[0].startPositionViewport , TouchControl.fingers[0].positionViewport ) > 0.0245f){
				
				bool isCamLooking = IsCameraFocusingOnObj();
				
				if( ! isCamLooking ){
					SMStart(PGStateMachine.Drag);
				}
				
				camObjObject = null;
			}
			
			///Move Char
			
			if( GameManager.stateMachine != GameStateMachine.Elevator ){
				
				// Taps act when the finger lifts. Sprites are tested first through the 2D camera,
				// and only a miss falls back to the 3D scene.
				if(TouchControl.fingers[0].phase == TouchPhase.Ended || TouchControl.fingers[0].phase == TouchPhase.Canceled){
					bool hitInter = false;
					
					Ray ray2D = Global.Instance.gameParams.camera2D.ScreenPointToRay(TouchControl.fingers[0].position);
					RaycastHit hit2D;
					Vector3 objTouch_3D = Vector3.zero;
					if (Physics.Raycast(ray2D.origin, ray2D.direction,out hit2D,GameParams.k_RAYCASTMAXDIST))
					{
						if(hit2D.transform.gameObject != null){
							
							selectedObj = hit2D.transform.gameObject.GetComponentInChildren<SpriteExtraData>().GetObj();
							
							hitInter = true;
							
							RaycastHit floorHit;
							// The destination is the floor point straight below the object's
							// GoToDummyPos.
							if(Physics.Raycast(selectedObj.GoToDummyPos,Vector3.down,out floorHit,GameParams.k_RAYCASTMAXDIST, 1 << GameParams.floorLayer)){
		              			objTouch_3D = floorHit.point;
		            		}
      
							SendCharToPos(objTouch_3D);
						}
					}
					
					if(!hitInter){
						
						selectedObj = null;
						
						// A tap while the character is walking stops it about one unit ahead along
						// the line toward the end of its path.
						if(charToFollowNMAgent.hasPath){
							Vector3 targetPos = charToFollowNMAgent.pathEndPosition - transform.position;
							targetPos.Normalize();
							
							//Aproximamos la posición en el espacio un poco (1 u) en la dirección calculada para que el player pueda alcanzarla.
							SendCharToPos(transform.position + targetPos);
							
							return;
						}
						
						
						Vector3 touch_3D = Vector3.zero;
			
						//Crea un rayo que desde la posicion i direccion de la punta de la camara mira hasta la profundidad del foco de la camara.
						//Guardamos ese punto en el espacio como touch_3D si el rayo choca con algun collider.
						Ray ray = camera.ScreenPointToRay(TouchControl.fingers[0].position);
						RaycastHit hit;
			
						if (Physics.Raycast(ray.origin, ray.direction, out hit,GameParams.k_RAYCASTMAXDIST, GameParams.globalMask)){

							if(hit.transform.gameObject.layer == GameParams.triggerLayer){
								hit.transform.gameObject.SendMessage("PlayerUseTrigger",this);
							}
							else if(hit.transform.gameObject.layer == GameParams.fakeColLayer){
							}
							else if(hit.transform.gameObject.layer == GameParams.wallLayer){
								
								RaycastHit floorHit;
								// On a wall hit the point is pulled back along the ray by
								// WallDistance, then dropped onto the floor or fake-collision
								// layer below.
								Vector3 pos = hit.point - (ray.direction) * Global.Instance.gameParams.WallDistance;

								int floorMask = 1 << GameParams.floorLayer | 1 << GameParams.fakeColLayer;
								if(Physics.Raycast(pos,Vector3.down,out floorHit,GameParams.k_RAYCASTMAXDIST, floorMask)){
			              			touch_3D = floorHit.point;
			            		}
								
							}else{
								touch_3D = hit.point;
							}
			
						}
						
						// Vector3.zero stands for no target, so trigger hits, fake-collision hits
						// and misses send no order.
						if(touch_3D != Vector3.zero){
							camObjObject = null;
							SendCharToPos(touch_3D);
						}
					}
				}

			}
		}
		
		// After a drag, the remaining momentum keeps turning the camera until it falls under
		// 0.005.
		if( mMomentum.magnitude > 0.005f){
			Vector3 newAxis = SpringDampen(ref mMomentum, 9, Time.deltaTime);
			
			transform.eulerAngles = transform.eulerAngles - newAxis;

		}else{
			
			// Near the selected object the camera aims at its lookToDummy. The look timer counts
			// down three times faster once the approach tween has finished.
			if(currentState == PGStateMachine.Wait && selectedObj != null && Vector3.Distance(charToFollowNMAgent.destination,charToFollowNMAgent.transform.position) <= k_SELECTOBJ_DISTANCETOLOOK){
				iTween.LookUpdate(gameObject,iTween.Hash("looktarget", selectedObj.lookToDummy.position, "axis", "yx", "looktime", lookingToObjTimer));
				
				if(lookingToObjTimer > 0){
					if(isGoingToObj && moveToObjTimer <= 0){
						lookingToObjTimer -= Time.deltaTime * 3;
					}else{
						lookingToObjTimer -= Time.deltaTime;
					}
				}else{
					lookingToObjTimer = 0;			
				}
				
				isLookingToObj = true;
				
				timerToStartFollow = -k_CAM_TIMETOSTARTFOLLOW;
				
			}else{
			
				if(currentState == PGStateMachine.Wait){

					if(charToFollowNMAgent.hasPath){
						
						// While walking, the follow delay is capped at half a second, and the
						// character turns to face the path point 0.5 units ahead.
						timerToStartFollow = Mathf.Min(timerToStartFollow,k_CAM_TIMETOSTARTFOLLOW_ONPATH);
						
						NavMeshHit navHit;
						
						bool endOfPath = charToFollowNMAgent.SamplePathPosition(charToFollowNMAgent.walkableMask,0.5f, out navHit);
						
						if(!endOfPath){
							iTween.LookUpdate(charToFollowNMAgent.gameObject,iTween.Hash("looktarget", navHit.position, "axis", "y", "looktime", k_CAM_TIMETOFOLLOW));
						}
					}
					
					if( timerToStartFollow > 0 ){
						
						timerToStartFollow -= Time.deltaTime;
						
						if(timerToStartFollow <= 0){
							timerToStartFollow = -k_CAM_TIMETOSTARTFOLLOW;
						}
					}else{
						// A non-positive timer tweens the camera to the character's rotation over
						// -timer seconds. The timer climbs back to 0, so each frame has less time
						// left and the turn firms up.
						iTween.RotateUpdate(gameObject,iTween.Hash("rotation", charToFollow.transform, "time", -timerToStartFollow));
						
						if( timerToStartFollow < 0 ){
							timerToStartFollow += Time.deltaTime;
							if(timerToStartFollow >= 0){
								timerToStartFollow = 0;
							}
						}
					}
					
				}
				
			}
		}
	}

	void DragUpdate(){
		
		if(TouchControl.fingers[0] == null || TouchControl.fingers[0].phase == TouchPhase.Ended || TouchControl.fingers[0].phase == TouchPhase.Canceled)
		{
			SMStart(PGStateMachine.Wait);
		}else{
			
			// The swipe offset from the touch start, clamped to one viewport width, is scaled by
			// the view angle and hSliderValue. For example, 0.25 across with an 80° view turns the
			// camera 20° in yaw from camStartAngle.
			float degreesHorizontal = TouchControl.fingers[0].positionViewport.x - TouchControl.fingers[0].startPositionViewport.x;
			float degreesVertical = TouchControl.fingers[0].positionViewport.y - TouchControl.fingers[0].startPositionViewport.y;
			
			degreesHorizontal = Mathf.Clamp(degreesHorizontal,-1,1);
			degreesVertical = Mathf.Clamp(degreesVertical,-1,1);
			
			float x = degreesHorizontal * camHorizontalAngle;
			float y = degreesVertical * camVerticalAngle;
			
			Vector3 eul = new Vector3();
			eul.y -= x * hSliderValue;
			eul.x += y * hSliderValue;
			
			transform.eulerAngles = eul + camStartAngle;
			
			// The per-frame change, sign flipped by -momentumScale and blended 50/50 with the old
			// value, becomes the spin that WaitUpdate subtracts after release.
			Vector3 movementLastFrame = eul - camRotationLastFrame;
			Vector3 deviceVelocity = Vector3.Scale(movementLastFrame, -momentumScale);
			mMomentum = Vector3.Lerp(mMomentum, (deviceVelocity * (Time.deltaTime * momentumAmount)), 0.5f);
			camRotationLastFrame = eul;
			
			charToFollowNMAgent.updateRotation = false;
			
			if(!IsMovingToObj()){
				selectedObj = null;
			}
		}

	}
	
	/// <summary>
	/// Steps at 1 ms, adding 6% of the velocity each step and decaying it by 1 - strength/1000.
	/// With strength 9 and a 16 ms frame, about 0.9 of the starting velocity is returned as
	/// movement and the velocity falls to about 0.87 of its start. A zero deltaTime returns zero
	/// and leaves the velocity as it was.
	/// </summary>
	public static Vector3 SpringDampen (ref Vector3 velocity, float strength, float deltaTime) {
			float dampenFactor = 1 - (strength * 0.001f);
	   		int ms = Mathf.RoundToInt (deltaTime * 1000);
	    	Vector3 totMov = Vector3.zero;
			
			// simulate at constant synthetic framerate of 1000 
			for (int i=0; i < ms; i++) 
			{       
		        totMov += velocity * 0.06f;
				velocity = velocity * dampenFactor;
			}
			return totMov;
	}
	
	void	CheckCameraLimits(){
		
		Vector3 euler = transform.eulerAngles;
		
		if(euler.x < 0){
			euler.x += 360;
		}
		
		if(camMaxVerticalLimit < 0){
			camMaxVerticalLimit += 360;
		}
		
		// Pitch inside the blocked band snaps to the limit on the side it came from. For example,
		// last 25 and now 35 gives 30, and last 335 and now 320 gives 330.
		if(euler.x >= camMinVerticalLimit && euler.x <= camMaxVerticalLimit){
			if(camLastAngle.x <= camMinVerticalLimit){
				euler.x = camMinVerticalLimit;
			}else{
				euler.x = camMaxVerticalLimit;
			}
		}
		
		if(GameManager.stateMachine == GameStateMachine.Elevator){
			
			if(euler.y < 0){
				euler.y += 360;
			}
			
			if(camMaxHorizontalLimitElevator < 0){
				camMaxHorizontalLimitElevator += 360;
			}
			
			if(camMinHorizontalLimitElevator < 0){
				camMinHorizontalLimitElevator += 360;
			}
			
			// In the elevator, yaw is clamped to the range 165–195.
			if(euler.y <= camMinHorizontalLimitElevator){
				euler.y = camMinHorizontalLimitElevator;
			}else if(euler.y >= camMaxHorizontalLimitElevator){
				euler.y = camMaxHorizontalLimitElevator;
			}
			
		}
		
		if(euler.z < -30 || euler.z > 30){
			euler.z = 0;
		}

		transform.eulerAngles = euler;
		
		camLastAngle = euler;
	}
	
	/// <summary>
	/// True while an object is selected and the agent is at least 0.1 units from its destination.
	/// DragUpdate keeps the selection in that case.
	/// </summary>
	bool IsMovingToObj(){
		if(selectedObj != null && Vector3.Distance(charToFollowNMAgent.destination,charToFollowNMAgent.transform.position) >= 0.1f){
			return true;
		}
		return false;
	}
	
}//END CLASS	
