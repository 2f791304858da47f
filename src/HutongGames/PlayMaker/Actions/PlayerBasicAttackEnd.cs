/*
 * Recovery after a swing: it plays the end clip that matches swipeType and waits for it. A new
 * swipe during the clip either parries, when CanParry allows, or fires repeat to swing again. With
 * no swipe, the action finishes when the clip ends.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player basic attack state.
	/// </summary>	
	[ActionCategory("CloseCombat")]
	[Tooltip("Player basic attack state.")]
	public class PlayerBasicAttackEnd : FsmStateAction
	{
		private CloseCombatController closeCombatController;
		
		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			// SwipeType.none has no case, so no end clip starts for it.
			switch(closeCombatController.swipeType)
			{
			case SwipeType.left_to_right:
				
				closeCombatController.PlayAnimation("Anim_Player_Attack_Left_to_Right_End");
				
				break;
			case SwipeType.upLeft_to_bottomRight:
				
				closeCombatController.PlayAnimation("Anim_Player_Attack_LeftUP_to_RightDOWN_End");
				
				break;
			case SwipeType.up_to_down:
			case SwipeType.down_to_up:
				
				closeCombatController.PlayAnimation("Anim_Player_Attack_Center_End");
				
				break;
			case SwipeType.topRight_to_bottomLeft:
				
				closeCombatController.PlayAnimation("Anim_Player_Attack_RightUP_LeftDOWN_End");
				
				break;
			case SwipeType.right_to_left:
				
				closeCombatController.PlayAnimation("Anim_Player_Attack_Right_to_Left_End");
				
				break;
			case SwipeType.bottomRight_to_upLeft:
				
				closeCombatController.PlayAnimation("Anim_Player_Attack_RightDOWN_to_LeftUP_End");
				
				break;
			case SwipeType.bottomLeft_To_upRight:
				
				closeCombatController.PlayAnimation("Anim_Player_Attack_LeftDOWN_to_RightUP_End");
				
				break;
			}
		}

		public override void OnUpdate()
		{
			SwipeType sType = closeCombatController.CheckSwipes();
			
			if(sType != SwipeType.none)
			{
				closeCombatController.swipeType = sType;
				// The buffer is cleared so the next swing starts without a queued swipe.
				closeCombatController.nextSwipeType = SwipeType.none;
				
				// A parry fires no event from this action; only a swipe that cannot parry fires
				// repeat.
				bool currentIsCounter = closeCombatController.CanParry(closeCombatController.swipeType);
				
				if (currentIsCounter)
				{
					closeCombatController.DoParry();
				}
				else
				{
					base.Fsm.Event("repeat");
				}
			}
			else if(closeCombatController.IsAnimEnded())
			{
				base.Finish();
			}
		}
	}
}
