/*
 * Cross-fades to the ribbon attack clip over 0.1 seconds and finishes once it ends, letting the
 * FSM take its next transition; no input is checked meanwhile.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player rubbon get state.
	/// </summary>	
	[ActionCategory("CloseCombat")]
	[Tooltip("Player rubbon get state.")]
	public class PlayerRibbonGet : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ribbon_Tealc_Attack", 0.1f);
		}

		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				base.Finish();
			}
		}
	}
}
