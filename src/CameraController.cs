/*
 * Switches between two combat cameras and a cinematic camera, and drives this object's camera
 * animations from static one-frame flags. Other code sets isLeftDodging, isRightDodging,
 * isEnemyAttacking and isShakeCamera during a frame. LateUpdate reads them, starts or ends dodge
 * clips by comparing with last frame's values, blends hit and shake clips, then clears them, so a
 * flag must be set again every frame to stay on. Update keeps the parry hint particles on an
 * anchor 2.2 units ahead of the active combat camera. StartTutoParticles turns them by an angle it
 * picks from the swipe, after its tutorial and enemy-level filters pass.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public GameObject camera1;
	
	public GameObject camera2;
	
	public GameObject cameraCinematic;
	
	/// <summary>
	/// The dodge state sets this on entry and on every update, and LateUpdate clears it, so it
	/// reads true only during frames of a left dodge.
	/// </summary>
	public static bool isLeftDodging;
	
	public static bool isRightDodging;
	
	public static bool isBlockPressed;
	
	public static bool isEnemyAttacking;
	
	public static bool isShakeCamera;
	
	/// <summary>
	/// Flag value seen by the previous LateUpdate, used to catch the frame a dodge starts or stops.
	/// </summary>
	private bool lastFrameLeftDodge;
	
	private bool lastFrameRightDodge;
	
	/// <summary>
	/// Chooses camera2 when true and camera1 when false; Start sets it true.
	/// </summary>
	public static bool isCameraRight;
	
	private GameObject camera1ArrowPoint;
	
	private GameObject camera2ArrowPoint;
	
	public Transform parryParticles;
	
	private ParticleSystem parryParticlesEmiter;
	
	/// <summary>
	/// Extra roll in degrees added around the particles' local z axis, set from the swipe type.
	/// </summary>
	private float angleParryParticles;

	private void Start()
	{
		// An empty child 2.2 units along each camera's local z marks where the parry particles sit
		// for that camera.
		camera1ArrowPoint = NGUITools.AddChild(this.camera1);
		camera1ArrowPoint.transform.localPosition = new Vector3(0,0,2.2f);
		
		camera2ArrowPoint = NGUITools.AddChild(this.camera2);
		camera2ArrowPoint.transform.localPosition = new Vector3(0,0,2.2f);
		
		// All three cameras start hidden, so none shows until StartCombatCamera or
		// PlayCinematicCamera runs.
		camera1.SetActiveRecursively(false);
		camera2.SetActiveRecursively(false);
		cameraCinematic.SetActiveRecursively(false);
		isLeftDodging = false;
		isRightDodging = false;
		isBlockPressed = false;
		isEnemyAttacking = false;
		isShakeCamera = false;
		lastFrameLeftDodge = isLeftDodging;
		lastFrameRightDodge = isRightDodging;
		
		isCameraRight = true;
		
		// The emitter and its children are stopped and cleared, so no hint is visible before
		// StartTutoParticles plays it.
		parryParticlesEmiter = parryParticles.gameObject.GetComponentInChildren<ParticleSystem>();
		
		parryParticlesEmiter.Stop(true);
		
		parryParticlesEmiter.Clear();
	}
	
	public void StartCombatCamera()
	{
		// With the right camera flag set camera2 is shown, and the particles go to its arrow point.
		if(isCameraRight)
		{
			camera1.SetActiveRecursively(false);
			camera2.SetActiveRecursively(true);
			
			parryParticles.position = camera2ArrowPoint.transform.position;
		}
		else
		{
			camera1.SetActiveRecursively(true);
			camera2.SetActiveRecursively(false);
		
			parryParticles.position = camera1ArrowPoint.transform.position;
		}
		
		cameraCinematic.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Copies world position and rotation from the active camera's anchor, then adds the swipe roll
	/// to the local z angle; for example, -90 for a left-to-right swipe turns the particles a
	/// quarter turn.
	/// </summary>
	private void UpdateParryParticles()
	{
		if(isCameraRight)
		{
			parryParticles.position = camera2ArrowPoint.transform.position;
			parryParticles.eulerAngles = camera2ArrowPoint.transform.eulerAngles;
		
			Vector3 angles = parryParticles.transform.localEulerAngles;
			angles.z += angleParryParticles;
			parryParticles.localEulerAngles = angles;
		}
		else
		{
			parryParticles.position = camera1ArrowPoint.transform.position;
			parryParticles.eulerAngles = camera1ArrowPoint.transform.eulerAngles;
		
			Vector3 angles = parryParticles.transform.localEulerAngles;
			angles.z += angleParryParticles;
			parryParticles.localEulerAngles = angles;
		}
	}
	
	private void Update()
	{
		// Runs every frame, so the particles follow the anchor even while no hint is playing.
		UpdateParryParticles();
	}
	
	/// <summary>
	/// Hides both combat cameras, plays the named clip on this object's Animation and moves the
	/// particles to the world origin.
	/// </summary>
	public void PlayCinematicCamera(string animToPlay)
	{
		camera1.SetActiveRecursively(false);
		camera2.SetActiveRecursively(false);
		cameraCinematic.SetActiveRecursively(true);
	
		animation.Play(animToPlay);
		
		parryParticles.position = Vector3.zero;
	}
	
	public void PlayQueuedCinematicCamera(string animToPlay)
	{
		// Queues the clip to start after the one playing now, which chains cinematic shots.
		animation.PlayQueued(animToPlay);
	}
	
	private void LateUpdate()
	{
		 // playIdle is cleared by any dodge start, hold or end, or when neither combat camera is
		 // active; idle plays only if the flag survives and no clip is still playing.
		 bool playIdle = true;
		 
         if (this.camera1.active || this.camera2.active)
         {
                 if (isLeftDodging)
                 {
                         // On the first frame of a dodge the start clip plays and the hold clip is
                         // queued after it; later frames of the same dodge only keep idle off.
                         if (!lastFrameLeftDodge)
                         {
                                 animation.Play("Anim_Cameras_Player_Dodge_Left_Start");
                                 animation.PlayQueued("Anim_Cameras_Player_Dodge_Left_Idle");
                         }
                         playIdle = false;
                 }
                 else if (lastFrameLeftDodge)
                 {
                         // The first frame without the flag cross-fades to the end clip.
                         animation.CrossFade("Anim_Cameras_Player_Dodge_Left_End");
                         playIdle = false;
                 }
                 
                 if (isRightDodging)
                 {
                         if (!lastFrameRightDodge)
                         {
                                 animation.Play("Anim_Cameras_Player_Dodge_Right_Start");
                                 animation.PlayQueued("Anim_Cameras_Player_Dodge_Right_Idle");
                         }
                         playIdle = false;
                 }
                 else if (lastFrameRightDodge)
                 {
                         animation.CrossFade("Anim_Cameras_Player_Dodge_Right_End");
                         playIdle = false;
                 }
         }
         else
         {
                 playIdle = false;
         }
         
         // Saving and then clearing each flag makes it last one frame, so a flag not set again
         // before the next LateUpdate reads as a dodge end.
         this.lastFrameLeftDodge = isLeftDodging;
         isLeftDodging = false;
         
         this.lastFrameRightDodge = isRightDodging;
         isRightDodging = false;
         
         isBlockPressed = false;
         
         if (isEnemyAttacking)
         {
                 // Blend adds the enemy move and strong shake clips on top of whatever is playing,
                 // on each frame their flag was set.
                 animation.Blend("Anim_Cameras_NPC_Move");
         }
         isEnemyAttacking = false;
         
         if (isShakeCamera)
         {
                 animation.Blend("Anim_Cameras_Shake_Strong");
         }
         isShakeCamera = false;
         
         if (playIdle)
         {
                 // Idle is held off while any clip, such as a dodge end or a blend, is still
                 // playing.
                 playIdle = !animation.isPlaying;
         }
         
         if (playIdle)
         {
                 animation.Play("Anim_Cameras_Idle");
                 // Sample applies the idle pose in this same frame.
                 animation.Sample();
         }	
	}
	
	/// <summary>
	/// Shows the parry hint only when the filters pass. There is no hint in tutorial steps 0 to 2
	/// or in survival. Enemy levels 4, 5 and 6 allow only their listed swipes, levels 10 and 11
	/// need an active special, level 0 allows any swipe and all other levels allow none. For
	/// example, level 6 with bottomLeft_To_upRight passes and sets -135.
	/// </summary>
	public void StartTutoParticles(SwipeType sType)
	{
		if(CloseCombatManager.isTutorial)
		{
			if(CloseCombatManager.tutorialID == 0 || CloseCombatManager.tutorialID == 1 || CloseCombatManager.tutorialID == 2)
			{
				return;
			}
		}
		
		if(CloseCombatManager.isSurvival)
		{
			return;
		}
		
		if(CloseCombatManager.statsEnemyLevel == 4)
		{
			if(sType != SwipeType.upLeft_to_bottomRight)
			{
				return;
			}
		}
		else if(CloseCombatManager.statsEnemyLevel == 5)
		{
			if(sType != SwipeType.topRight_to_bottomLeft)
			{
				return;
			}			
		}
		else if(CloseCombatManager.statsEnemyLevel == 6)
		{
			if(sType != SwipeType.bottomRight_to_upLeft && sType != SwipeType.bottomLeft_To_upRight)
			{
				return;
			}
		}
		else if(CloseCombatManager.statsEnemyLevel == 10 || CloseCombatManager.statsEnemyLevel == 11)
		{
			if(CloseCombatManager.specialActive == -1)
			{
				return;
			}
		}
		else if(CloseCombatManager.statsEnemyLevel != 0)
		{
			return;
		}

		// Roll around z for the hint, 45 degrees a swipe type. A swipe type not listed keeps the
		// last angle.
		switch(sType)
		{
			case SwipeType.left_to_right:
				angleParryParticles = -90f;
			break;
			case SwipeType.upLeft_to_bottomRight:
				angleParryParticles = -45f;
			break;
			case SwipeType.up_to_down:
				angleParryParticles = 0f;
			break;
			case SwipeType.topRight_to_bottomLeft:
				angleParryParticles = 45f;
			break;
			case SwipeType.right_to_left:
				angleParryParticles = 90f;
			break;
			case SwipeType.bottomRight_to_upLeft:
				angleParryParticles = 135f;
			break;
			case SwipeType.down_to_up:
				angleParryParticles = 180f;
			break;
			case SwipeType.bottomLeft_To_upRight:
				angleParryParticles = -135f;
			break;
		}
		
		UpdateParryParticles();
		parryParticlesEmiter.Play(true);
	}
	
	/// <summary>
	/// The null check covers calls made before Start has found the emitter.
	/// </summary>
	public void StopTutoParticles()
	{
		if(parryParticlesEmiter != null)
		{
			parryParticlesEmiter.Stop(true);
			parryParticlesEmiter.Clear();
		}
	}
}
