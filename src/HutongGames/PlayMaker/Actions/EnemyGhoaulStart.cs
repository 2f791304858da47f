/*
 * Crossfades Ghoaul's start clip and finishes when it ends.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Ghoaul Attack Start state.")]
	public class EnemyGhoaulStart : FsmStateAction
	{
		private CloseCombatController closeCombatController;
		
		
		public override void OnEnter()
		{
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ghoaul_Start", 0.1f);

		}

		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				Finish();
			}
		}
	}
}
