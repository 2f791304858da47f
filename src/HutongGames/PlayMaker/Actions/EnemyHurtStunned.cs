/*
 * Handles the enemy's reaction when the player's input lands. A stunnedTime of zero or less
 * triggers a block; otherwise a hurt clip matching the player's swipe plays. Either way it clears
 * specialActive and starts a combat break. OnUpdate counts stunnedTime down in combat time, or, in
 * the tutorial, zeroes it except on step 6. Entries during tutorial step 6 are counted to advance
 * the tutorial.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy hurt stunned state.")]
	public class EnemyHurtStunned : FsmStateAction
	{
		private CloseCombatController closeCombatController;


		/// <summary>
		/// Static, so one count is shared by all instances. Any entry outside tutorial step 6
		/// resets it. The fourth consecutive entry on step 6 moves tutorialID to 7.
		/// </summary>
		private static int numHurtStuns = 0;

		public override void OnEnter()
		{
			if(CloseCombatManager.isTutorial && CloseCombatManager.tutorialID == 6){

				numHurtStuns++;
				if(numHurtStuns >= 4){
					CloseCombatManager.tutorialID++;
				}

			}else{
				numHurtStuns = 0;
			}



			closeCombatController = Owner.GetComponent<CloseCombatController>();
			// Cleared so the next attack starts on the basic path.
			CloseCombatManager.specialActive = -1;

			// The value tested is whatever stunnedTime holds on entry.
			if(closeCombatController.stunnedTime <= 0f) //User defend
			{
				closeCombatController.DoEnemyBlock();
			}
			else{ //User attack
				SwipeType playerSwipeType = closeCombatController.GetPlayerSwipeType();



				switch(playerSwipeType)
				{
				case SwipeType.left_to_right:
					closeCombatController.PlayAnimation("Anim_NPC_Hurt_Left_to_Right");
					break;
				case SwipeType.upLeft_to_bottomRight:
					closeCombatController.PlayAnimation("Anim_NPC_Hurt_LeftUP_to_RightDOWN");
					break;
				// up_to_down and down_to_up both use the Center clip.
				case SwipeType.up_to_down:
					closeCombatController.PlayAnimation("Anim_NPC_Hurt_Center");
					break;
				case SwipeType.topRight_to_bottomLeft:
					
					closeCombatController.PlayAnimation("Anim_NPC_Hurt_RightUP_to_LeftDOWN");
					break;
				case SwipeType.right_to_left:
					closeCombatController.PlayAnimation("Anim_NPC_Hurt_Right_to_Left");
					break;
				case SwipeType.bottomRight_to_upLeft:
					closeCombatController.PlayAnimation("Anim_NPC_Hurt_RightDOWN_to_LeftUP");
					break;
				case SwipeType.down_to_up:
					closeCombatController.PlayAnimation("Anim_NPC_Hurt_Center");
					break;
				case SwipeType.bottomLeft_To_upRight:
					closeCombatController.PlayAnimation("Anim_NPC_Hurt_LeftDOWN_to_RightUP");
					break;
				}
			}
			
			closeCombatController.StartCombatBreak();
		}

		public override void OnUpdate()
		{
			if(CloseCombatManager.isTutorial){
				if(CloseCombatManager.tutorialID != 6){
					closeCombatController.stunnedTime = 0f;
				}
			}else{
				// Scaled by the controller's TimeScale. In the tutorial, stunnedTime only survives
				// during step 6.
				closeCombatController.stunnedTime -= Time.deltaTime * closeCombatController.TimeScale;
			}

			if(closeCombatController.IsAnimEnded())
			{
				Finish();
			}
		}
	}
}
