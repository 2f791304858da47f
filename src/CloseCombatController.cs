/*
 * Sets up and drives one combat character's model and input. It shows one of three meshes, moves
 * the staff mesh onto that mesh's dummy, and attaches an AnimationController with two weapon
 * trails. Each frame it passes that controller a clamped, scaled time step, so animation speed
 * follows timeScale and the manager's flags. It turns touch drags from TouchControl2 into one of
 * eight swipe directions. Most other public methods pass straight through to combatManager. Update
 * needs animationController, which SetJaffaType, or Start when normalJaffaMesh is unset, sets up.
 */
using UnityEngine;

public class CloseCombatController : MonoBehaviour {
	public CloseCombatManager combatManager;
	public WeaponTrail staffSwipe;
	public WeaponTrail staffSwipeB;
	public GameObject mainMesh;
	[HideInInspector]
	public AnimationController animationController;
	[HideInInspector]
	public Animation animationComponent;
	[HideInInspector]
	public SwipeType swipeType; // if they started a swipe this is it
	[HideInInspector]
	public SwipeType nextSwipeType;
	public Transform hitPoint;

	// attack types
	public GameObject normalJaffaMesh;
	public GameObject armorJaffaMesh;
	public GameObject ghoaulJaffaMesh;
	
	public Transform normalJaffaDummy;
	public Transform armorJaffaDummy;
	public Transform ghoaulJaffaDummy;
	
	public Transform varaMesh;
	
	private AnimationState animation_Player_Idle;
	private AnimationState animation_Player_Attack_Left_to_Right;
	private AnimationState animation_Player_Attack_LeftDOWN_to_RightUP;
	private AnimationState animation_Player_Attack_LeftUP_to_RightDOWN;
	private AnimationState animation_Player_Attack_Right_to_Left;
	private AnimationState animation_Player_Attack_RightDOWN_to_LeftUP;
	private AnimationState animation_Player_Attack_RightUP_LeftDOWN;

	public float stunnedTime = 0;
	
	private int levelID;
	
	/// <summary>
	/// Multiplies frame time in Update: 1 normally, 0.75 after SetPlayerAttackTimeScale until
	/// ResetTimeScale.
	/// </summary>
	protected float timeScale = 1.0f;
	/// <summary>
	/// The per-frame step handed to the animation controller; it starts at about one frame at 30
	/// fps.
	/// </summary>
	protected float t = 0.033f;
	
	public float TimeScale {
		get { return timeScale; }
	}
	
	void Awake() {
	}
	
	/// <summary>
	/// typeID 0, 1 and 2 pick the normal, armored and ghoaul mesh. Any other value leaves all three
	/// hidden and mainMesh unchanged, so the staff keeps its parent and the controller comes from
	/// the previous mainMesh. Trails on the previous controller are cleared first.
	/// </summary>
	public void SetJaffaType(int typeID) {
		if (animationController != null) {
			animationController.Cleartrail();
			
		}
		normalJaffaMesh.SetActiveRecursively(false);
		armorJaffaMesh.SetActiveRecursively(false);
		ghoaulJaffaMesh.SetActiveRecursively(false);
		
		// The staff is switched back on after the meshes are hidden, since the recursive
		// deactivation may have reached it while it hung under one of them.
		varaMesh.gameObject.SetActiveRecursively(true);
		if (typeID == 0) {
			normalJaffaMesh.SetActiveRecursively(true);
			mainMesh = normalJaffaMesh;
			varaMesh.parent = normalJaffaDummy.transform;
			
		} else if (typeID == 1) {
			armorJaffaMesh.SetActiveRecursively(true);
			mainMesh = armorJaffaMesh;
			varaMesh.parent = armorJaffaDummy.transform;
		} else if (typeID == 2) {
			ghoaulJaffaMesh.SetActiveRecursively(true);
			mainMesh = ghoaulJaffaMesh;
			varaMesh.parent = ghoaulJaffaDummy.transform;
		}
		
		// Resets the local transform so the staff sits exactly on the new dummy's pivot, whatever
		// its offset under the old one.
		varaMesh.localPosition = Vector3.zero;
		varaMesh.localRotation = Quaternion.identity;
		varaMesh.localScale = Vector3.one;
		
		// Reuses a controller already on the mesh and adds one only if none exists, so repeated
		// calls don't stack components.
		animationController = mainMesh.GetComponent<AnimationController>();
		if (animationController == null) {
			animationController = mainMesh.AddComponent("AnimationController") as AnimationController;	
		}
		animationComponent = mainMesh.animation;
		animationController.AddTrail(staffSwipe);
		animationController.AddTrail(staffSwipeB);
		
		// On low hardware, every child renderer whose shader is "Bumped Specular" is switched to
		// "Mobile/Diffuse"; reading .material gives each renderer its own material instance.
		if (CloseCombatManager.isLowHardware) {
			Renderer[] r = gameObject.GetComponentsInChildren<Renderer>();
			foreach (Renderer _r in r) {
				if (string.Compare(_r.material.shader.name, "Bumped Specular") == 0) {
					_r.material.shader = Shader.Find("Mobile/Diffuse");
				}
			}
		}
		// Initialise runs first, and both trails then end up with SetTime(0.1f, 0, 1).
		Initialise();	
		staffSwipe.SetTime(0.1f, 0, 1);
		staffSwipeB.SetTime(0.1f, 0, 1);
		
		// NewEnemyAnims runs only when the component is newly added, so each mesh gets it once.
		EnemySpecialAnims ena = mainMesh.GetComponent<EnemySpecialAnims>();
		if (ena == null) {
			ena = mainMesh.AddComponent<EnemySpecialAnims>();
			ena.NewEnemyAnims(combatManager.soundManager);
		}
	}
	
	void Start() {
	
		// Without a normal mesh, the object is set up from mainMesh alone. It repeats
		// SetJaffaType's set-up but always adds a new controller.
		if (normalJaffaMesh == null)
		{
			animationController = mainMesh.gameObject.AddComponent("AnimationController") as AnimationController;	
			animationComponent = mainMesh.animation;
			animationController.Cleartrail();
			animationController.AddTrail(staffSwipe);
			animationController.AddTrail(staffSwipeB);
			
			if (CloseCombatManager.isLowHardware) {
				Renderer[] r = gameObject.GetComponentsInChildren<Renderer>();
				foreach (Renderer _r in r) {
					if (string.Compare(_r.material.shader.name, "Bumped Specular") == 0) {
						_r.material.shader = Shader.Find("Mobile/Diffuse");
					}
				}
			}
			Initialise();	
			staffSwipe.SetTime(0.1f, 0, 1);
			staffSwipeB.SetTime(0.1f, 0, 1);
		}
	}
	
	protected void Initialise() {
		staffSwipe.SetTime(0, 0, 1);
	}
	
	void Update() {
		// Example: deltaTime 0.05, timeScale 0.75 and attackTimer 1 give 0.0375. Anything above
		// 0.066 clamps to 0.066 and negatives clamp to 0. A paused tutorial then forces 0.
		t = Mathf.Clamp(Time.deltaTime * timeScale * CloseCombatManager.attackTimer, 0, 0.033f * 2);
		if (CloseCombatManager.pauseTutorial) t = 0;
		animationController.SetDeltaTime(t);
	}
	
	public void CrossfadeAnimation(string state, float fadeTime) {
		animationController.CrossfadeAnimation(animationComponent[state], fadeTime);
	}
	
	public void SetNextAnimation(string state) {
		animationController.SetNextAnimation(animationComponent[state]);
	}
	
	/// <summary>
	/// Sets speed to 1 and starts the clip one second in, rather than from the start.
	/// </summary>
	public void PlayAnimationReseat(string state) {
		animationComponent[state].speed = 1.0f;
		animationComponent[state].time = 1.0f;
		animationController.PlayAnimation(animationComponent[state]);
	}

	public void PlayAnimation(string state) {
		animationController.PlayAnimation(animationComponent[state]);
	}
	
	public bool IsAnimEnded() {
		return animationController.IsAnimEnded();
	}
	
	public float GetAnimLength() {
		return animationController.GetAnimLength();
	}
	
	public float GetAnimNormalizedTime() {
		return animationController.GetAnimNormalizedTime();
	}
	
	/// <summary>
	/// Fingers are scanned in order, skipping those already marked done. The first moving finger
	/// ends the scan, even when it gives none. A recognised swipe marks that finger done, so the
	/// same drag is reported once.
	/// </summary>
	public SwipeType CheckSwipes() {
		SwipeType s = SwipeType.none;
		for (int i=0; i<TouchControl2.k_NUM_FINGERS;++i) {
			if (!TouchControl2.swipeDone[i]) {
				if (TouchControl2.fingers != null && TouchControl2.fingers[i] != null) {
					if (TouchControl2.fingers[i].phase == TouchPhase.Moved) {
						s = CheckSwipe(i);
						if (s != SwipeType.none) TouchControl2.swipeDone[i] = true;
				
						return s;
					}
				}
			}
		}
		return SwipeType.none;
	}


	
	SwipeType CheckSwipe(int touchID) {
		TouchMouse2 touch = TouchControl2.fingers[touchID];
		float dist = Vector2.Distance(touch.positionViewport, touch.startPositionViewport);
		if (CloseCombatManager.isIphone  && dist > 0.02f || !CloseCombatManager.isIphone && dist > 0.05f ) {
			
			//1.Finger is considered to swipe if its moved 5% (2% on iPhone) across the Viewport
			//2.Convert the X and Y into an angle that swipe occured.
			//3.Calculate the sector of that angle and return the swipe type of that angle.
			
			// 2
			float dy = touch.positionViewport.y - touch.startPositionViewport.y; 
			float dx = touch.positionViewport.x - touch.startPositionViewport.x;
			// Atan2(dx, dy) measures the angle clockwise from straight up, so a drag to the right
			// gives 90.
			float phi = Mathf.Atan2(dx, dy) * 180.0f / Mathf.PI; // range (-180, 180]
			// This 45-degree shift and the 22.5 offset below together set where each 45-degree
			// sector starts.
			phi = (360.0f + phi - 45.0f) % 360.0f; // range [0, 360)
			// 3 calc sector: floored, so phi in [0, 22.5) wraps to 7 (bottomLeft_To_upRight)
			int swipeTypeId = ((int)Mathf.Floor((phi - 22.5f) / 45.0f) + 8) % 8;
			// Example: a drag straight right gives phi 90, then 45, then floor(22.5/45)=0, so type
			// 0. A drag straight up gives 0, then 315, then floor(292.5/45)=6, so type 6.
			return (SwipeType)swipeTypeId;
		}
		
		return SwipeType.none;
	}
	
	/// <summary>
	/// This and the methods below pass their arguments to combatManager and return its result
	/// unchanged.
	/// </summary>
	public bool CanParry(SwipeType swipeToCheck) {
		return combatManager.CanParry(swipeToCheck);
	}
	
	public void DoParry() {
		combatManager.DoParry();
	}
	
	public void DoEnemyBlock() {
		combatManager.DoEnemyBlock();
	}
	
	/// <summary>
	/// It sets stunnedTime to 2 and leaves timeScale as it is.
	/// </summary>
	public void SetEnemyParryTimeScale() {
		stunnedTime = 2.0f;
	}
	
	public void ResetTimeScale() {
		timeScale = 1.0f;
	}

	public void PlayerDoDamage() {
		combatManager.PlayerDoDamage();	
	}
	
	public void SetPlayerAttackTimeScale() {
		timeScale = 0.75f;
	}
	
	public SwipeType GetPlayerSwipeType() {
		return combatManager.GetPlayerSwipeType();
	}
	
	public SwipeType GetEnemySwipeType() {
		return combatManager.GetEnemySwipeType();
	}

	
	public void EnemyDoDagame() {
		combatManager.EnemyDoDagame();	
	}


	public void StartSwipe() {
		combatManager.StartSwipe();	
	}
	
	public void StartCombatBreak() {
		combatManager.StartCombatBreak();
	}
	
	/// <summary>
	/// The ribbon, QTE, particle and tutorial calls below also just forward to combatManager.
	/// </summary>
	public void DoRibbonAttack() {
		combatManager.DoRibbonAttack();
	}
	
	public void EndRibbonAttack(bool isWin) {
		combatManager.EndRibbonAttack(isWin);
	}
	
	public void SetQTEAnim(int qte_ID, bool isPush) {
		combatManager.SetQTEAnim(qte_ID, isPush);
	}
	
	public void StartParticleGhoaulAttack(int id)	{
		combatManager.StartParticleGhoaulAttack(id);
	}
	
	public void StopParticleGhoaulAttack() {
		combatManager.StopParticleGhoaulAttack();
	}
	
	public void SetActiveSuckingParticles(bool activate) {
		combatManager.SetActiveSuckingParticles(activate);
	}
	
	public int GetAttackID() {
		return combatManager.GetAttackID();
	}
	
	public void StartTutoParticles(SwipeType sType) {
		combatManager.StartTutoParticles(sType);
	}
	public void StopTutoParticles() {
		combatManager.StopTutoParticles();
	}
}
