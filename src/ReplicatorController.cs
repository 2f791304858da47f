using UnityEngine;

/// <summary>
/// Drives one replicator through these states: none, attack, jump_start, jump_to_damage. It then
/// damages the camera and destroys itself.
/// </summary>
public class ReplicatorController : MonoBehaviour {
	
	enum RepState {none, attack, jump_start, jump_to_damage, jump_damage, jump_after_damage, toDestroy};
	RepState repState = RepState.none;
	
	[HideInInspector] public AnimationController animationController;	// initialized by ReplicatorsManager
	[HideInInspector] public Animation animationComponent;	// initialized by ReplicatorsManager
	
	// Set by ReplicatorsManager.SpawnReplicator, -1 = unset flag is required, for testing.
	public int attackType = -1;
	
	// The situation in which the replicator should be during jumpTo state
	public Transform followDummy;
	
	// The camera
	private Transform cameraPos;
	
	// Reference to the replicatorManager
	public ReplicatorsManager repManager;
	
	// How slow the game is, 
	protected float timeScale = 0.5f;
	
	// Numbers of damage needed to be done on front of camera[required for event]
	public int damageCounter = 1;
	
	///<summary>
	/// Damaging the camera, only able once every 0.1 second.
	/// Returns true if the replicator caused enough damage on the camera
	///</summary>
	float m_damageTimer = 0;
	/// <summary>
	/// Decrements at most once per 0.1 s window. Once the counter reaches zero, every call returns
	/// true. Starting at 3, this takes at least about 0.2 s of repeated calls.
	/// </summary>
	public bool DoDamage() {
		if (m_damageTimer<=0) {
			m_damageTimer = 0.1f;
			damageCounter --;
		}
		if (damageCounter<=0) {
			return true;
		}
		return false;
	}
	
	///<summary>
	/// Instructs the replicator how to behave. (Must be run after Awake on Start)
	///</summary>
	///<param name="currentTime">Survival time in second</param>
	public void InitReplicator(float currentTime) {
		/* scale:
		 * start: 0.5f
		 * time: +1 per 35 seconds
		 */ 
		timeScale = currentTime/35;
		// For example, 70 s gives 2, 140 s gives 4 which is clamped to 3, and 10 s gives 0.29
		// which is clamped to 0.5.
		timeScale = Mathf.Clamp(timeScale, 0.5f, 3f);
		
		/*Damage counter:
		 * start: 1
		 * time: +1 per 40 seconds
		 */
		damageCounter = ((int)(currentTime/40))+1;
		
		// The result is 0, 1 or 2, so the target sits 0.2 below camera height one time in three
		// and 0.2 above otherwise.
		int n = Random.Range(0,3);
		
		if (n == 0)
		{
			extraDistance = -0.2f;
		}
		else
		{
			extraDistance = 0.2f;			
		}
	}
	
	
	float extraDistance = 0;
	
	// Use this for initialization
	void Start () {
		animationController = gameObject.GetComponent<AnimationController>();
		animationComponent = gameObject.animation;
		
		// Requires a child named "Replicator_Control" anywhere in the hierarchy. Otherwise
		// .transform throws.
		followDummy = SearchBone("Replicator_Control").transform;
		cameraPos = ReplicatorsManager.mainCamera.transform;
		
		m_damageTimer = 0;
	}
	
	public GameObject SearchBone(string name) {
		return SearchBoneOneLevel(gameObject, name);
	}
	
	///<summary>
	/// Can't use transform.Find, that unable to search disable GameObject.
	/// Recursion method to search for specific name.
	///</summary>
	GameObject SearchBoneOneLevel(GameObject obj, string name) {
		if (obj.name == name) {
			return obj;
		}
		for (int i = 0; i<obj.transform.GetChildCount(); i++) {
			GameObject child = obj.transform.GetChild(i).gameObject;
			GameObject result = SearchBoneOneLevel(child, name);
			if (result!=null) {
				return result;
			}
		}
		return null;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Counts down every frame, including while negative. DoDamage only checks for <= 0.
		m_damageTimer = m_damageTimer - Time.deltaTime;
		
		switch (repState) 
		{
		case RepState.none:
			// Stays idle until the manager assigns an attackType.
			if(attackType != -1)
			{
				StartAttack();
			}
			break;
		case RepState.attack:
			if(animationController.IsAnimEnded())
			{
				// Snaps to the dummy's pose so the jump clip starts where the attack clip left the
				// body.
				repState = RepState.jump_start;
				// Align replicator orientation at jump start
        		transform.position = followDummy.position;
        		transform.eulerAngles = new Vector3(followDummy.eulerAngles.x, followDummy.eulerAngles.y, followDummy.eulerAngles.z);			       
				
				animationController.PlayAnimation(animationComponent["Anim_Replicator_Jump_Start"]);
				
				// Velocity migration from last animation to new animation
				animationComponent.Sample(); // We just migrate the acceleration after the sampling frame process.
			}
			break;
		case RepState.jump_start:
			if(animationController.IsAnimEnded())
			{
				// Velocity migration
				animationController.PlayAnimation(animationComponent["Anim_Replicator_Jump_End"]);
				repState = RepState.jump_to_damage;
			}
			break;
		case RepState.jump_to_damage:
			// Interpolate the animation to the replicator control position (the dummy in spine)
			Vector3 camPos = cameraPos.position;
			camPos.y += extraDistance;
			float distance = Vector3.Distance(transform.position, camPos);
			// Within 0.05 units of the offset camera point, the replicator counts as a hit and
			// removes itself.
			if (distance<0.05f) {
				repManager.DamageDone();
				repState = RepState.toDestroy;
				Destroy(gameObject);
			} else {
				// The tween time shrinks as the replicator speeds up. For example, timeScale 0.5
				// gives 1 s and 2 gives 0.5 s.
				float time = Mathf.Min(1f,1/timeScale);
				iTween2.MoveUpdate(gameObject,iTween2.Hash("position",camPos,"time",time));
			}
			break;
		}
		
		// Set the animation update speed
		float delta = Mathf.Clamp(Time.deltaTime*timeScale,0,0.066f);
		animationController.SetDeltaTime(delta);
	}

	/// <summary>
	/// attackType values 0–13 map to the clip names below as they stand. Other values enter the
	/// attack state without starting a clip.
	/// </summary>
	void StartAttack()
	{
		repState = RepState.attack;
		if (attackType == 0) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_01"]);
		} else if (attackType == 1) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_02"]);
		} else if (attackType == 2) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_03"]);
		} else if (attackType == 3) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_04"]);
		} else if (attackType == 4) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_05"]);
		} else if (attackType == 5) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_06"]);
		} else if (attackType == 6) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_07"]);
		} else if (attackType == 7) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_08"]);
		} else if (attackType == 8) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_09"]);
		} else if (attackType == 9) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_010"]);
		} else if (attackType == 10) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_011"]);
		} else if (attackType == 11) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_012"]);
		} else if (attackType == 12) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_013"]);
		} else if (attackType == 13) {
			animationController.PlayAnimation(animationComponent["Anim_Replicator_Move_014"]);
		}
	}

	public Transform IsFired()
	{
		// Destroy takes effect after this frame, so followDummy can still be read and returned.
		repState = RepState.toDestroy;
		Destroy(gameObject);
		return followDummy != null ? followDummy : SearchBone("Replicator_Control").transform;
	}
}
