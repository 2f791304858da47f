/*
 * Runs after a parry. It clears the attack phase, unpauses the tutorial, resets specialActive and
 * plays the parry clip. When the clip ends it quickly fades the staffSwipe trail and finishes;
 * OnExit resets the controller's time scale.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy parry state.")]
	public class EnemyParryDone : FsmStateAction
	{
		private CloseCombatController closeCombatController;
		
		
		public override void OnEnter()
		{
			CloseCombatManager.enemyAttackState = -1;
			CloseCombatManager.pauseTutorial = false;
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			closeCombatController.PlayAnimation("Anim_NPC_Parry");

			CloseCombatManager.specialActive = -1;
		}
		
		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				closeCombatController.staffSwipe.FadeOut(0.1f);
				Finish();
			}
		}
		public override void OnExit()
		{
			closeCombatController.ResetTimeScale();
		}
	}
}
