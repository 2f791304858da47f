/*
 * Hurt reaction: it cross-fades to one of two clips over 0.2 seconds and finishes when that clip
 * ends.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player being hurt state.
	/// </summary>
	[ActionCategory("CloseCombat")]
	[Tooltip("Player being hurt state.")]
	public class PlayerBeingHurt : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			// The int Range excludes 4, so it gives 0 to 3: values 0, 1 and 2 pick
			// Anim_Player_Hurt (3 in 4), and 3 picks Anim_Player_Hurt02.
			int randomAnim = UnityEngine.Random.Range(0,4);
			if(randomAnim <= 2)
			{
				closeCombatController.CrossfadeAnimation("Anim_Player_Hurt", 0.2f);	
			}
			else
			{
				closeCombatController.CrossfadeAnimation("Anim_Player_Hurt02", 0.2f);	
			}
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
