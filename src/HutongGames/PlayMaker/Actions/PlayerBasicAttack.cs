/*
 * Player swing state: it picks the start clip from swipeType, deals damage once per swing and
 * chains swings. During the swing one further swipe can be buffered in nextSwipeType, and it
 * triggers a parry at once if CanParry allows. When the clip ends, a buffered swipe becomes
 * swipeType and fires repeat; otherwise the action finishes. The controller's time scale is set
 * for the attack on entry and reset on exit.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player basic attack state.
	/// </summary>	
	[ActionCategory("CloseCombat")]
	[Tooltip("Player basic attack state.")]
	public class PlayerBasicAttack : FsmStateAction
	{
		private CloseCombatController closeCombatController;
		
		private bool damageDone;

		public override void OnEnter()
		{
			CloseCombatManager.pauseTutorial = false;
			
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.SetPlayerAttackTimeScale();
			
			damageDone = false;
			
			switch(closeCombatController.swipeType)
			{
				case SwipeType.left_to_right:
					
					closeCombatController.CrossfadeAnimation("Anim_Player_Attack_Left_to_Right_Start", 0.1f);
					
				break;
				case SwipeType.upLeft_to_bottomRight:
					
					closeCombatController.CrossfadeAnimation("Anim_Player_Attack_LeftUP_to_RightDOWN_Start", 0.1f);
					
				break;
				case SwipeType.up_to_down:
				case SwipeType.down_to_up:
					
					closeCombatController.CrossfadeAnimation("Anim_Player_Attack_Center_Start", 0.1f);
					
				break;
				case SwipeType.topRight_to_bottomLeft:
					
					closeCombatController.CrossfadeAnimation("Anim_Player_Attack_RightUP_LeftDOWN_Start", 0.1f);
					
				break;
				case SwipeType.right_to_left:
					
					closeCombatController.CrossfadeAnimation("Anim_Player_Attack_Right_to_Left_Start", 0.1f);
					
				break;
				case SwipeType.bottomRight_to_upLeft:
					
					closeCombatController.CrossfadeAnimation("Anim_Player_Attack_RightDOWN_to_LeftUP_Start", 0.1f);
					
				break;
				case SwipeType.bottomLeft_To_upRight:
					
					closeCombatController.CrossfadeAnimation("Anim_Player_Attack_LeftDOWN_to_RightUP_Start", 0.1f);
					
				break;
				
				default:
					// Debug.Break pauses the editor when the swipe has no start clip, such as
					// none.
					Debug.Break();
				break;
				
			}
			
			closeCombatController.staffSwipe.SetTime(2f, 0.1f, 5f);
			
			// A swing made in the dodge window hits at once: normal speed is restored, the fast
			// flag is set, and damageDone stops the halfway hit.
			if(CloseCombatManager.dodgingTime)
			{
				CloseCombatManager.dodgingTime = false;
				CloseCombatManager.dodgingTimeFast = true;
				closeCombatController.ResetTimeScale();
				Time.timeScale = 1f;
				closeCombatController.PlayerDoDamage();
				damageDone = true;
			}
			
			closeCombatController.StartSwipe();
		}

		public override void OnUpdate()
		{
			CloseCombatManager.pauseTutorial = false;
			
			// Only the first swipe during a swing is kept; later ones are ignored until the buffer
			// is used.
			if(closeCombatController.nextSwipeType == SwipeType.none)
			{
				SwipeType sType = closeCombatController.CheckSwipes();
				
				if(sType != SwipeType.none)
				{
					closeCombatController.nextSwipeType = sType;
					
					bool currentIsCounter = closeCombatController.CanParry(sType);
					
					if (currentIsCounter)
					{
						closeCombatController.DoParry();
					}
				}
			}
			
			if(closeCombatController.IsAnimEnded())
			{
				if(closeCombatController.nextSwipeType != SwipeType.none)
				{
					closeCombatController.swipeType = closeCombatController.nextSwipeType;
					
					closeCombatController.nextSwipeType = SwipeType.none;
					
					base.Fsm.Event("repeat");
					
				}
				else
				{
					base.Finish();
				}
			} 
			else if(!damageDone && closeCombatController.GetAnimNormalizedTime() >= 0.5f)
			{
				// Damage lands when the clip's normalized time first reaches 0.5, halfway through,
				// unless entry already hit; damageDone limits each swing to one hit.
				closeCombatController.PlayerDoDamage();
				damageDone = true;
			}
		}
		
		public override void OnExit()
		{
			closeCombatController.ResetTimeScale();
		}
	}
}
