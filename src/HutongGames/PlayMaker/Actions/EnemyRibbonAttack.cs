/*
 * Crossfades Ghoaul's ribbon attack clip and finishes when it ends.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Ribbon Attack attack state.")]
	public class EnemyRibbonAttack : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		public override void OnEnter()
		{
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ribbon_Ghoaul_Attack", 0.1f);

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
