/*
 * Keeps the enemy stunned until its stunnedTime runs out, then starts the combat break and
 * finishes. Entry also zeroes the dodge and block counters, and an entry with no time left skips
 * the stunned clip.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player parry state.
	/// </summary>
	[ActionCategory("CloseCombat")]
	[Tooltip("Player parry state.")]
	public class EnemyStunned : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			CloseCombatManager.counterDodges = 0;
			CloseCombatManager.counterBlocks = 0;

			if (closeCombatController.stunnedTime <= 0f)
			{
				closeCombatController.StartCombatBreak();
				base.Finish();
			} 
			else
			{
				closeCombatController.PlayAnimation("Anim_NPC_Stunned");
			}
		}

		public override void OnUpdate()
		{
			// In the tutorial, step 6 freezes the countdown and every other step ends the stun on
			// the first update; outside it, time drops by frame time multiplied by the
			// controller's scale.
			if (CloseCombatManager.isTutorial)
			{
				if(CloseCombatManager.tutorialID != 6)
				{
					closeCombatController.stunnedTime = 0f;
				}
			}
			else
			{
				closeCombatController.stunnedTime -= Time.deltaTime * closeCombatController.TimeScale;
			}
			
			
			if(closeCombatController.stunnedTime <= 0f)
			{
				closeCombatController.StartCombatBreak();
				base.Finish();
			}
		}
	}
}
