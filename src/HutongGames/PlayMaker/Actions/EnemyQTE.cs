/*
 * Drives a quick-time event by alternating setup and push clips through SetQTEAnim. A push clip
 * that ends with the input pressed advances qte_ID; one that ends without it plays the failure
 * clip (ID -1) and sound. It also pauses the tutorial late in an unanswered push. It never calls
 * Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Idle state.")]
	public class EnemyQTE : FsmStateAction
	{
		private CloseCombatController closeCombatController;
		private int qte_ID;
		private bool isPush;

		
		
		public override void OnEnter()
		{
			qte_ID = 0;
			isPush = false;

			closeCombatController = Owner.GetComponent<CloseCombatController>();

			closeCombatController.SetQTEAnim(qte_ID, isPush);

			closeCombatController.combatManager.soundManager.StartQTE();
		}
		
		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				CloseCombatManager.pauseTutorial = false;

				// Trace: enter (0, setup), end → (0, push), pressed end → (1, setup), end → (1,
				// push).
				if(CloseCombatManager.isQTEPressed || !isPush){

					if(isPush) qte_ID ++;
					
					isPush = !isPush;
					
					closeCombatController.SetQTEAnim(qte_ID, isPush);

				}else{ // Fail qte

					closeCombatController.combatManager.soundManager.FailQTE();
					closeCombatController.SetQTEAnim(-1, isPush);
				}				
			}
			else if(!CloseCombatManager.qteTutorialDone && isPush && !CloseCombatManager.isQTEPressed && closeCombatController.GetAnimNormalizedTime() >= 0.6f)
			{
				CloseCombatManager.pauseTutorial = true;
			}else{
				CloseCombatManager.pauseTutorial = false;
			}
		}
	}
}
