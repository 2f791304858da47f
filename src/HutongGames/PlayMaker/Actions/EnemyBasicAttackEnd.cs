/*
 * Plays the closing clip of an enemy attack and marks phase 3. The clip is chosen the same way as
 * in the other phases: by special family, or by the controller's swipeType for basic attacks.
 * After choosing, it clears specialActive to -1, so later phases take the basic path unless Idle
 * sets a family again. The state finishes when the clip ends.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Basic Attack Prep state.")]
	public class EnemyBasicAttackEnd : FsmStateAction
	{
		private CloseCombatController closeCombatController;


		public override void OnEnter()
		{
			CloseCombatManager.enemyAttackState = 3;
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			if(CloseCombatManager.specialActive == 0)
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_End", 0.1f);
			}
			else if(CloseCombatManager.specialActive == 1) //Special2
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_End", 0.1f);
			}
			else if(CloseCombatManager.specialActive == 2) //TapTap
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_TapTap_End", 0.1f);

			}
			else if(CloseCombatManager.specialActive == 100) //Ghoaul
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ghoaul_EndStaff", 0.1f);
				
			}
			else{
				switch(closeCombatController.swipeType)
				{
				case SwipeType.left_to_right:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Left_to_Right_End", 0.1f);
					break;
				case SwipeType.upLeft_to_bottomRight:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_LeftUP_to_RightDOWN_End", 0.1f);
					break;
				case SwipeType.up_to_down:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_UP_to_DOWN_End", 0.1f);
					break;
				// down_to_up shares the UP_to_DOWN closing clip.
				case SwipeType.down_to_up:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_UP_to_DOWN_End", 0.1f);
					break;
				case SwipeType.topRight_to_bottomLeft:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_RightUP_to_LeftDOWN_End", 0.1f);
					break;
				case SwipeType.right_to_left:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Right_to_Left_End", 0.1f);
					break;
				case SwipeType.bottomRight_to_upLeft:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_RightDOWN_to_LeftUP_End", 0.1f);
					break;
				case SwipeType.bottomLeft_To_upRight:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_LeftDOWN_to_RightUP_End", 0.1f);
					break;
				}
			}
			// This must come after the branch above, which reads the value before it is cleared.
			CloseCombatManager.specialActive = -1;
		}

		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				Finish();
			}
		}
	}
}
