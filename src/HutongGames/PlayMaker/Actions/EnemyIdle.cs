/*
 * Waits one unit of combat time, then chooses the next enemy attack. The attack ID comes from the
 * controller, replaced by a fixed value during tutorial steps 0–5. IDs 8–10 select a special
 * family, 11 and 12 start Ghoaul routes, and the rest are basic. It stores swipeType and sends
 * "BasicAttack", "ghoaul_attack" or "ribbon_attack".
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Idle state.")]
	public class EnemyIdle : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		private float waitTimer;
		
		
		public override void OnEnter()
		{
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			closeCombatController.CrossfadeAnimation("Anim_NPC_Idle", 0.2f);
			waitTimer = 1f;
		}
		
		public override void OnUpdate()
		{
			// Counts down at Global2.CombatTime speed; with a CombatTime of 0.5, the one-unit wait
			// takes two real seconds.
			waitTimer -= Time.deltaTime * Global2.CombatTime;

			if(waitTimer <= 0f) {

			int attackID = closeCombatController.GetAttackID();
			
			// Steps 0 to 5 pin the attack (2 and 3 both use 2); later steps keep the controller's
			// choice.
			if(CloseCombatManager.isTutorial){

				if(CloseCombatManager.tutorialID == 0)
				{
					attackID = 1;
				}
				else if(CloseCombatManager.tutorialID == 1)
				{
					attackID = 3;
					
				}
				else if(CloseCombatManager.tutorialID == 2)
				{
					attackID = 2;
					
				}
				else if(CloseCombatManager.tutorialID == 3)
				{
					attackID = 2;
				}
				else if(CloseCombatManager.tutorialID == 4)
				{
					attackID = 4;
				}
				else if(CloseCombatManager.tutorialID == 5)
				{
					attackID = 0;
				}
			}
			
			if(attackID == 8)
			{
				CloseCombatManager.specialActive = 0; //0 = Special attack
				CloseCombatManager.specialID = 0; //0
				attackID = 0; //Forcing line swipe to initiate a special attack
			}
			else if(attackID == 9)
			{
				CloseCombatManager.specialActive = 1; //1 = Special_2 attack
				CloseCombatManager.specialID = 0; //0
				attackID = 0; //Forcing line swipe to initiate a special attack
			}
			else if(attackID == 10)
			{
				CloseCombatManager.specialActive = 2; //2 = TapTap_Special attack
				CloseCombatManager.specialID = 0; //0
				attackID = 0; //Forcing line swipe to initiate a special attack
			}
					
			// The cast happens before the 11/12 check, so Ghoaul routes briefly hold that raw
			// value until their own states set a direction.
			closeCombatController.swipeType = (SwipeType) attackID;
			closeCombatController.nextSwipeType = SwipeType.none;

			if(attackID == 11)
			{
				CloseCombatManager.specialActive = 100; //100 = Ghoaul_Special attack
				CloseCombatManager.specialID = 0; //0

				Fsm.Event("ghoaul_attack");

			}else if(attackID == 12)
			{
				CloseCombatManager.specialActive = 100; //100 = Ghoaul_Special attack
				CloseCombatManager.specialID = 0; //0

				Fsm.Event("ribbon_attack");

			}else{
				// Plain IDs leave specialActive untouched, so they depend on earlier states having
				// reset it to -1.
				Fsm.Event("BasicAttack");
			}
			}
		}
	}
}
