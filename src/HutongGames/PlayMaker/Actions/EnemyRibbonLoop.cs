/*
 * Tap contest of the enemy ribbon attack. On entry it plays the loop clip and turns on the sucking
 * particles and the ribbon sound. It then counts taps for 3 seconds and tells the controller
 * whether the player won.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Enemy Ribbon Attack loop state.
	/// </summary>	
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Ribbon Attack loop state.")]
	public class EnemyRibbonLoop : FsmStateAction
	{
		private CloseCombatController closeCombatController;

		private float m_timer;

		private int tap_Counter;
		
		public override void OnEnter()
		{
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ribbon_Ghoaul_Loop", 0.1f);
			
			m_timer = 0f;
			
			tap_Counter = 0;
			
			closeCombatController.SetActiveSuckingParticles(true);
			
			closeCombatController.combatManager.soundManager.StartEnemyRibbon(true);
		}

		public override void OnUpdate()
		{
			// Uses plain Time.deltaTime, so the window follows Time.timeScale but not the
			// controller's own time scale.
			m_timer += Time.deltaTime;
			
			if(TouchControl2.fingers[0] != null && TouchControl2.fingers[0].phase == TouchPhase.Ended)
			{
				// One tap is counted for each frame in which finger 0 ends its touch.
				tap_Counter++;	
			}
			
			if(m_timer >= 3f)
			{
				// At least 16 taps are needed: 15 loses and 16 wins.
				if(tap_Counter > 15)
				{
					closeCombatController.combatManager.soundManager.StartRibbonWin();
					closeCombatController.EndRibbonAttack(true);
				}
				else
				{
					closeCombatController.combatManager.soundManager.StartRibbonLose();
					closeCombatController.EndRibbonAttack(false);
				}
				
				closeCombatController.SetActiveSuckingParticles(false);
				
				closeCombatController.combatManager.soundManager.StartEnemyRibbon(false);
				
			}
		}
	}
}
