/*
 * Plays one of two blocking clips, chosen at random, and finishes when it ends.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy blocking state.")]
	public class EnemyBlocking : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		
		public override void OnEnter()
		{
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			// The integer Range excludes its upper bound, giving 0..3: values 0 to 2 pick the
			// first clip (3 in 4) and 3 picks the second (1 in 4).
			int anim = UnityEngine.Random.Range(0,4);
			if(anim <= 2)
			{
				closeCombatController.PlayAnimation("Anim_NPC_Block");
			}
			else{
				closeCombatController.PlayAnimation("Anim_NPC_Block_02");
			}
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
