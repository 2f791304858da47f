/*
 * Opening step of the enemy ribbon attack: it cross-fades to the start clip over 0.1 seconds and
 * plays the enemy talk sound. It finishes once the clip has ended, so the FSM can move on.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Enemy Ribbon Attack Start state.
	/// </summary>	
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Ribbon Attack Start state.")]
	public class EnemyRibbonStart : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ribbon_Ghoaul_Start", 0.1f);
			
			closeCombatController.combatManager.soundManager.StartEnemyTalk2();
			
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
