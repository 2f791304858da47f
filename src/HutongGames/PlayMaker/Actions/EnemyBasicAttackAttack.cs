/*
 * Runs the strike phase of an enemy attack inside a PlayMaker state. It picks the clip from the
 * shared CloseCombatManager.specialActive and specialID values, or from the controller's swipeType
 * for a basic attack. While the clip runs, OnUpdate applies damage once, at the halfway point.
 * When the clip ends, a special combo either advances specialID and sends "NextSpecialAttack", or
 * the state finishes. OnExit fades both staff trails and restores the global time scale and the
 * dodging flags.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Basic Attack Prep state.")]
	public class EnemyBasicAttackAttack : FsmStateAction
	{
		/// <summary>
		/// Fetched from Owner on every OnEnter; OnUpdate and OnExit both rely on it having been set
		/// there.
		/// </summary>
		private CloseCombatController closeCombatController;
		/// <summary>
		/// Keeps damage to one application per clip; OnEnter clears it, so each re-entry for the
		/// next combo strike can damage again.
		/// </summary>
		bool damageDone = false;


		public override void OnEnter()
		{
			// Phase marker shared with the other attack actions: Start sets 0, Prep 1, this state
			// 2, End 3.
			CloseCombatManager.enemyAttackState = 2;

			closeCombatController = Owner.GetComponent<CloseCombatController>();

			// Families are 0, 1, 2 and 100; any other value, such as the -1 that End leaves, takes
			// the swipe-based basic branch. A specialID with no matching case plays no new clip.
			if(CloseCombatManager.specialActive == 0)
			{
				switch(CloseCombatManager.specialID)
				{
				case 0:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Attack01", 0.1f);
					break;
				case 1:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Attack02", 0.1f);
					break;
				case 2:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Attack03", 0.1f);
					break;
				case 3:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special_Attack04", 0.1f);
					break;
				}
			}
			else if(CloseCombatManager.specialActive == 1) //Special2
			{
				switch(CloseCombatManager.specialID)
				{
				case 0:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_Attack01", 0.1f);
					break;
				case 1:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_Attack02", 0.1f);
					break;
				case 2:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_Attack03", 0.1f);
					break;
				case 3:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Special2_Attack04", 0.1f);
					break;
				}
			}
			else if(CloseCombatManager.specialActive == 2) //TapTap
			{
				switch(CloseCombatManager.specialID)
				{
				case 0:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_TapTap_Attack01", 0.1f);
					break;

				case 1:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_TapTap_Attack02", 0.1f);
					break;

				case 2:
					closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_TapTap_Attack03", 0.1f);
					break;
				}
			}
			else if(CloseCombatManager.specialActive == 100) //Ghoaul
			{
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ghoaul_AttackStaff", 0.1f);

			}
			else{
				// Basic strikes use PlayAnimation instead of a crossfade and start one trail.
				// staffSwipe serves topRight_to_bottomLeft, right_to_left and
				// bottomRight_to_upLeft; staffSwipeB serves the other five directions.
				switch(closeCombatController.swipeType)
				{
				case SwipeType.left_to_right:
					closeCombatController.PlayAnimation("Anim_NPC_Attack_Left_to_Right_Attack");
					closeCombatController.staffSwipeB.StartTrail(2.7f, 0.2f);
					break;
				case SwipeType.upLeft_to_bottomRight:
					closeCombatController.PlayAnimation("Anim_NPC_Attack_LeftUP_to_RightDOWN_Attack");
					closeCombatController.staffSwipeB.StartTrail(2.7f, 0.2f);
					break;
				case SwipeType.up_to_down:
					closeCombatController.PlayAnimation("Anim_NPC_Attack_UP_to_DOWN_Attack");
					closeCombatController.staffSwipeB.StartTrail(2.7f, 0.2f);
					break;
				// down_to_up reuses the UP_to_DOWN clip, as it does in the other phases.
				case SwipeType.down_to_up:
					closeCombatController.PlayAnimation("Anim_NPC_Attack_UP_to_DOWN_Attack");
					closeCombatController.staffSwipeB.StartTrail(2.7f, 0.2f);
					break;
				case SwipeType.topRight_to_bottomLeft:
					closeCombatController.PlayAnimation("Anim_NPC_Attack_RightUP_to_LeftDOWN_Attack");
					closeCombatController.staffSwipe.StartTrail(2.7f, 0.2f);
					break;
				case SwipeType.right_to_left:
					closeCombatController.PlayAnimation("Anim_NPC_Attack_Right_to_Left_Attack");
					closeCombatController.staffSwipe.StartTrail(2.7f, 0.2f);
					break;
				case SwipeType.bottomRight_to_upLeft:
					closeCombatController.PlayAnimation("Anim_NPC_Attack_RightDOWN_to_LeftUP_Attack");
					closeCombatController.staffSwipe.StartTrail(2.7f, 0.2f);
					break;
				case SwipeType.bottomLeft_To_upRight:
					closeCombatController.PlayAnimation("Anim_NPC_Attack_LeftDOWN_to_RightUP_Attack");
					closeCombatController.staffSwipeB.StartTrail(2.7f, 0.2f);
					break;
				}
			}
			// Runs after every branch, special or basic.
			closeCombatController.StartSwipe();
			damageDone = false;
		}

		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				// Family 0 continues while specialID < 3, so IDs 0..3 give four strikes; families
				// 1 and 2 stop at 2, giving three strikes. Example: specialActive 1 with specialID
				// 1 at clip end becomes 2 and re-enters; at the next end 2 is not < 2, so the
				// state finishes. Ghoaul (100) and basic attacks always finish after one strike.
				if((CloseCombatManager.specialActive == 0 && CloseCombatManager.specialID < 3) ||
				   (CloseCombatManager.specialActive == 1 && CloseCombatManager.specialID < 2) ||
				   (CloseCombatManager.specialActive == 2 && CloseCombatManager.specialID < 2))
				{
					CloseCombatManager.specialID++;
					Fsm.Event("NextSpecialAttack");
				}
				else{
					Finish();
				}
			}
			else{
				// Damage lands at the first update where the clip's normalized time reaches 0.5.
				if(!damageDone && closeCombatController.GetAnimNormalizedTime() >= 0.5f)
				{
					closeCombatController.EnemyDoDagame();
					damageDone = true;
				}
			}
		}

		public override void OnExit()
		{
			closeCombatController.staffSwipe.FadeOut(1f);
			closeCombatController.staffSwipeB.FadeOut(1f);

			// Reset on every exit, whichever path left the state.
			Time.timeScale = 1f;
			CloseCombatManager.dodgingTime = false;
			CloseCombatManager.dodgingTimeFast = false;
		}
	}
}
