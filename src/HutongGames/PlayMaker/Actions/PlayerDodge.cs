/*
 * Player dodge state, going left or right depending on the event that entered it. A DodgeLeft or
 * any other event starts a dodge. A DodgePressed re-entry only marks the dodge as still held and
 * does not reset the timer. Each update sets the camera dodge flag, ends the dodge by event, and
 * during the dodge window turns a swipe into a basic attack.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player Dodge state.
	/// </summary>
	[ActionCategory("CloseCombat")]
	[Tooltip("Player Dodge state.")]
	public class PlayerDodge : FsmStateAction
	{
		private float dodgeTimer;
		
		private CloseCombatController closeCombatController;
		
		private string oldEventName;
		
		private bool isBeingPressed;
		
		private bool isLeft;
		
		private const string stringDodgePressed = "DodgePressed";
		private const string stringDodgeLeft = "DodgeLeft";
		private const string stringDodgeRight = "DodgeRight";
		
		public override void Reset()
		{
		}

		public override void OnEnter()
		{
			// With no last transition the name is START, which counts as a right dodge.
			this.oldEventName = ((base.Fsm.LastTransition != null) ? base.Fsm.LastTransition.EventName : "START");
			
			if(this.oldEventName == stringDodgePressed)
			{
				isBeingPressed = true;
			}
			else
			{
				isBeingPressed = false;
				closeCombatController = base.Owner.GetComponent<CloseCombatController>();
				
				dodgeTimer = 0f;
				
				if(this.oldEventName == stringDodgeLeft)
				{
					closeCombatController.CrossfadeAnimation("Anim_Player_Dodge_Left_Start", 0.2f);
					
					closeCombatController.SetNextAnimation("Anim_Player_Dodge_Left_Idle");
					isLeft = true;
					CameraController.isLeftDodging = true;
				}
				else
				{
					closeCombatController.CrossfadeAnimation("Anim_Player_Dodge_Right_Start", 0.2f);
					
					closeCombatController.SetNextAnimation("Anim_Player_Dodge_Right_Idle");
					isLeft = false;
					CameraController.isRightDodging = true;
				}
			}
		}

		public override void OnUpdate()
		{
			if(isLeft)
			{
				CameraController.isLeftDodging = true;
			}
			else
			{
				CameraController.isRightDodging = true;
			}
			
			dodgeTimer += Time.deltaTime * CloseCombatManager.timeScale;
			
			// A held dodge ends after 1.2 s of scaled time and a released one after 0.7 s; for
			// example, if it is released at 0.5 s, it ends once the timer passes 0.7.
			if(dodgeTimer > 1.2f || (!isBeingPressed && dodgeTimer > 0.7f))
			{
				if(isLeft)
				{
					base.Fsm.Event("DodgeEndLeft");
				}
				else
				{
					base.Fsm.Event("DodgeEndRight");
				}
			}
			else  if(CloseCombatManager.dodgingTime || CloseCombatManager.dodgingTimeFast)
			{
				SwipeType sType = closeCombatController.CheckSwipes();
				
				if(sType != SwipeType.none)
				{
					closeCombatController.swipeType = sType;
					closeCombatController.nextSwipeType = SwipeType.none;
					base.Fsm.Event("BasicAttack");
				}
			}
			
			// Cleared on every update, so only a DodgePressed re-entry before the next update
			// keeps the dodge held.
			isBeingPressed = false;
		}
	}
}
