using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player parry state.
	/// </summary>
	[ActionCategory("CloseCombat")]
	[Tooltip("Player parry state.")]
	public class PlayerParryDone : FsmStateAction
	{
		private CloseCombatController closeCombatController;
		
		private float parryTimer;

		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.PlayAnimation("Anim_Player_Parry_Up");
			
			// For 0.15 s of game time (3 s of real time at the 0.05 time scale) the slow motion of
			// the counter window is kept, then it is reset to normal speed.
			parryTimer = 0.15f;
		}

		public override void OnUpdate()
		{
			if(parryTimer > 0f)
			{
				parryTimer -= Time.deltaTime;
				
				if(parryTimer <= 0f)
				{
					if(CloseCombatManager.dodgingTime || CloseCombatManager.dodgingTimeFast)
					{
						Time.timeScale = 1f;
						CloseCombatManager.dodgingTime = false;
						CloseCombatManager.dodgingTimeFast = false;
					}
				}
			}
			
			SwipeType sType = closeCombatController.CheckSwipes();
			
			if(sType != SwipeType.none)
			{
				closeCombatController.swipeType = sType;
				closeCombatController.nextSwipeType = SwipeType.none;
				base.Fsm.Event("BasicAttack");
				
				// The staff trail fades out both when chaining into an attack and when the parry
				// animation ends.
				closeCombatController.staffSwipe.FadeOut(0.1f);
			}
			else if(closeCombatController.IsAnimEnded())
			{
				closeCombatController.staffSwipe.FadeOut(0.1f);
				base.Finish();
			}
		}
		
		/// <summary>
		/// Resets the slow motion even if the state is left before the 0.15 s ran out.
		/// </summary>
		public override void OnExit()
		{
			if(CloseCombatManager.dodgingTime || CloseCombatManager.dodgingTimeFast)
			{
				Time.timeScale = 1f;
				CloseCombatManager.dodgingTime = false;
				CloseCombatManager.dodgingTimeFast = false;
			}
		}
	}
}
