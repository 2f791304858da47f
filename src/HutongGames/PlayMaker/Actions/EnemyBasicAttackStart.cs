/*
 * Opens an enemy attack: it marks phase 0 and sets the camera's enemy-attacking flag. It then
 * crossfades the start clip for the active special family or, for basic attacks, for the
 * controller's swipeType. Only the basic branch plays sounds here; special families get theirs in
 * Prep. The state finishes when the clip ends.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Basic Attack Start state.")]
	public class EnemyBasicAttackStart : FsmStateAction
	{
		private CloseCombatController closeCombatController;


		public override void OnEnter()
		{
			CloseCombatManager.enemyAttackState = 0;
			CameraController.isEnemyAttacking = true;
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			if(CloseCombatManager.specialActive == 0)
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Start", 0.1f);
			}
			else if(CloseCombatManager.specialActive == 1) //Special2
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_Start", 0.1f);
			}
			else if(CloseCombatManager.specialActive == 2) //TapTap
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_TapTap_Start", 0.1f);
			}
			else if(CloseCombatManager.specialActive == 100) //Ghoaul
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ghoaul_StartStaff", 0.1f);
				
			}
			else{
				// Spin sound for upLeft_to_bottomRight, topRight_to_bottomLeft and
				// bottomLeft_To_upRight; frontal sound for up_to_down and down_to_up; the
				// remaining three directions are silent.
				switch(closeCombatController.swipeType)
				{
				case SwipeType.left_to_right:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Left_to_Right_Start", 0.1f);
					break;
				case SwipeType.upLeft_to_bottomRight:
					//sound giro enemigo
					closeCombatController.combatManager.soundManager.StartEnemyGiroAtaque();

					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_LeftUP_to_RightDOWN_Start", 0.1f);
					break;
				case SwipeType.up_to_down:
					//sound frontal enemigo
					closeCombatController.combatManager.soundManager.StartEnemyFrontal();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_UP_to_DOWN_Start", 0.1f);
					break;
				case SwipeType.down_to_up:
					//sound frontal enemigo
					closeCombatController.combatManager.soundManager.StartEnemyFrontal();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_UP_to_DOWN_Start", 0.1f);
					break;
				case SwipeType.topRight_to_bottomLeft:
					//sound giro enemigo
					closeCombatController.combatManager.soundManager.StartEnemyGiroAtaque();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_RightUP_to_LeftDOWN_Start", 0.1f);
					break;
				case SwipeType.right_to_left:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Right_to_Left_Start", 0.1f);
					break;
				case SwipeType.bottomRight_to_upLeft:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_RightDOWN_to_LeftUP_Start", 0.1f);
					break;
				case SwipeType.bottomLeft_To_upRight:
					closeCombatController.combatManager.soundManager.StartEnemyGiroAtaque();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_LeftDOWN_to_RightUP_Start", 0.1f);
					break;
				}
			}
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
