/*
 * Plays the ribbon prep clip with a 0.1 second cross-fade. When the clip ends, the controller
 * starts the ribbon attack first and the action then finishes, handing control to the FSM's next
 * transition.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Enemy Ribbon Attack Prep state.
	/// </summary>	
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Ribbon Attack Prep state.")]
	public class EnemyRibbonPrep : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ribbon_Ghoaul_Prep", 0.1f);
		}

		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				closeCombatController.DoRibbonAttack();
				base.Finish();
			}
		}
	}
}
