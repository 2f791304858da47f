/*
 * Starts the ribbon loop clip with a 0.1 second cross-fade. OnUpdate is empty and this action
 * never calls Finish, so only an FSM event from elsewhere ends the state.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player ribbon loop state.
	/// </summary>	
	[ActionCategory("CloseCombat")]
	[Tooltip("Player ribbon loop state.")]
	public class PlayerRibbonLoop : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ribbon_Tealc_Loop", 0.1f);
		}

		public override void OnUpdate()
		{
			
		}
	}
}
