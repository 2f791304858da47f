/*
 * Plays the wind-up clip of an enemy attack and marks phase 1. For special families, it also
 * decides the swipe direction from specialID and writes it into the controller's swipeType, often
 * alongside a frontal or spinning sound cue. For basic attacks, it reads the swipeType that Idle
 * already stored. Tutorial particles are started for families 0 and 1 and for basic attacks, and
 * OnExit stops them.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Basic Attack Prep state.")]
	public class EnemyBasicAttackPrep : FsmStateAction
	{
		private CloseCombatController closeCombatController;


		public override void OnEnter()
		{
			CloseCombatManager.enemyAttackState = 1;
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			// Family 0, by specialID: 0 gives topRight_to_bottomLeft with the frontal sound; 1
			// gives bottomRight_to_upLeft with the spin sound; 2 gives left_to_right with the spin
			// sound; 3 gives left_to_right with no sound.
			if(CloseCombatManager.specialActive == 0)
			{
				switch(CloseCombatManager.specialID)
				{
				case 0:
					//sonido frontal
					closeCombatController.combatManager.soundManager.StartEnemyFrontal();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Prep01", 0.1f);
					closeCombatController.swipeType =  SwipeType.topRight_to_bottomLeft;
					break;
				case 1:
					//sonido giro
					closeCombatController.combatManager.soundManager.StartEnemyGiroAtaque();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Prep02", 0.1f);
					closeCombatController.swipeType = SwipeType.bottomRight_to_upLeft;
					break;
				case 2:
					//sonido giro
					closeCombatController.combatManager.soundManager.StartEnemyGiroAtaque();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Prep03", 0.1f);
					closeCombatController.swipeType = SwipeType.left_to_right;
					break;
				case 3:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Prep04", 0.1f);
					closeCombatController.swipeType = SwipeType.left_to_right;
					break;
				}
				// Receives the swipeType just set; when specialID matches no case, swipeType keeps
				// its previous value.
				closeCombatController.StartTutoParticles(closeCombatController.swipeType);
			}
			else if(CloseCombatManager.specialActive == 1) //Special2
			{
				// Family 1 covers only IDs 0..2, matching the three strikes that Attack allows for
				// it.
				switch(CloseCombatManager.specialID)
				{
				case 0:
					//Sonido de frontal
					closeCombatController.combatManager.soundManager.StartEnemyFrontal();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_Prep01", 0.1f);
					closeCombatController.swipeType =  SwipeType.topRight_to_bottomLeft;
					break;
				case 1:
					//sonido de giro
					closeCombatController.combatManager.soundManager.StartEnemyGiroAtaque();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_Prep02", 0.1f);
					closeCombatController.swipeType = SwipeType.bottomRight_to_upLeft;
					break;
				case 2:
					//sonido de giro
					closeCombatController.combatManager.soundManager.StartEnemyGiroAtaque();
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_Prep03", 0.1f);
					closeCombatController.swipeType = SwipeType.bottomLeft_To_upRight;
					break;
				}
				closeCombatController.StartTutoParticles(closeCombatController.swipeType);
			}
			else if(CloseCombatManager.specialActive == 2) //TapTap
			{
				// TapTap sets a direction per strike but plays no sound and starts no tutorial
				// particles.
				switch(CloseCombatManager.specialID)
				{
				case 0:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_TapTap_Prep01", 0.1f);
					closeCombatController.swipeType = SwipeType.up_to_down;
					break;
				case 1:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_TapTap_Prep02", 0.1f);
					closeCombatController.swipeType = SwipeType.right_to_left;
					break;
				case 2:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_TapTap_Prep03", 0.1f);
					closeCombatController.swipeType = SwipeType.bottomLeft_To_upRight;
					break;
				}
			}
			else if(CloseCombatManager.specialActive == 100) //Ghoaul
			{
				///Sonido de giro.
				closeCombatController.combatManager.soundManager.StartEnemyGiroAtaque();
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ghoaul_PrepStaff", 0.1f);
				// Ghoaul's staff strike always uses the up_to_down direction.
				closeCombatController.swipeType = SwipeType.up_to_down;
				
			}
			else{
				// The clip follows the swipeType that Idle cast from the attack ID.
				switch(closeCombatController.swipeType)
				{
				case SwipeType.left_to_right:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Left_to_Right_Prep", 0.1f);
					break;
				case SwipeType.upLeft_to_bottomRight:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_LeftUP_to_RightDOWN_Prep", 0.1f);
					break;
				case SwipeType.up_to_down:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_UP_to_DOWN_Prep", 0.1f);
					break;
				case SwipeType.down_to_up:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_UP_to_DOWN_Prep", 0.1f);
					break;
				case SwipeType.topRight_to_bottomLeft:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_RightUP_to_LeftDOWN_Prep", 0.1f);
					break;
				case SwipeType.right_to_left:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Right_to_Left_Prep", 0.1f);
					break;
				case SwipeType.bottomRight_to_upLeft:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_RightDOWN_to_LeftUP_Prep", 0.1f);
					break;
				case SwipeType.bottomLeft_To_upRight:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_LeftDOWN_to_RightUP_Prep", 0.1f);
					break;
				}
				closeCombatController.StartTutoParticles(closeCombatController.swipeType);
			}
		}

		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				Finish();
			}
		}

		public override void OnExit()
		{
			// Runs on every exit, including those from branches that started no particles.
			closeCombatController.StopTutoParticles();
		}
	}
}
