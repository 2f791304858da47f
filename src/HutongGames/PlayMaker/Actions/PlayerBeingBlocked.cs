/*
 * Plays the blocked clip when the player's swing is stopped, and finishes once the clip ends so
 * the FSM can leave the state; no input is read meanwhile.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player being blocked state.
	/// </summary>	
	[ActionCategory("CloseCombat")]
	[Tooltip("Player being blocked state.")]
	public class PlayerBeingBlocked : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.PlayAnimation("Anim_Player_Blocked");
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
