/*
 * Performs one strike of Ghoaul's energy series. It picks one of three directions at random,
 * avoiding an immediate repeat, then sets swipeType, crossfades the clip and plays the intro
 * sound. Mid-clip it starts particles once, at a per-direction time. At the clip end it stops the
 * particles, applies damage and increments specialID, re-entering through "ghoaul_attack" until
 * specialID reaches 4. Idle zeroes specialID first, so a series has four strikes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CloseCombat")]
	[Tooltip("Enemy Ghoaul Attack attack state.")]
	public class EnemyGhoaulAttack : FsmStateAction
	{
		private CloseCombatController closeCombatController;
		/// <summary>
		/// Kept on the action instance between entries; the initial -1 never equals a roll, so the
		/// first pick is never shifted.
		/// </summary>
		int oldDirection = -1;
		bool particlesStarted = false;

		public override void OnEnter()
		{
			closeCombatController = Owner.GetComponent<CloseCombatController>();

			int direction = UnityEngine.Random.Range(0,3);

			//Avoid repeating the same attack twice in a row
			if(direction == oldDirection){
				// A repeat moves to the next direction, wrapping around: old 2 with a roll of 2
				// gives 3 % 3 = 0.
				direction++;
				direction %= 3;
			}


			if(direction == 0){
				//Center
				closeCombatController.swipeType = SwipeType.energy_center;
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ghoaul_Attack_Center", 0.1f);
			}
			else if(direction == 1){
				//Left
				closeCombatController.swipeType = SwipeType.energy_right;
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ghoaul_Attack_Left", 0.1f);
			}
			else if(direction == 2){
				//Right
				closeCombatController.swipeType = SwipeType.energy_left;
				closeCombatController.CrossfadeAnimation("Anim_NPC_Attack_Ghoaul_Attack_Right", 0.1f);
			}

			closeCombatController.combatManager.soundManager.StartEnemySpecialIntro();

			// From here on, OnUpdate reads oldDirection as the current strike's direction.
			oldDirection = direction;
			particlesStarted = false;
		}
		
		public override void OnUpdate()
		{
			if(closeCombatController.IsAnimEnded())
			{
				closeCombatController.StopParticleGhoaulAttack();
				closeCombatController.EnemyDoDagame();
				CloseCombatManager.specialID++;

				// Example: specialID goes 0→1, 1→2 and 2→3, re-entering each time; the fourth end
				// gives 4 and finishes.
				if(CloseCombatManager.specialID < 4)
				{
					Fsm.Event("ghoaul_attack");
				}
				else{
					Finish();
				}
			}
			else{
				// Each direction starts its particles once, at its own point in the clip: 0.6, 0.62
				// or 0.58.
				if(!particlesStarted){
					if(oldDirection == 0 && closeCombatController.GetAnimNormalizedTime() >= 0.6f)
					{
						closeCombatController.StartParticleGhoaulAttack(oldDirection);
						particlesStarted = true;
					}
					else if(oldDirection == 1 && closeCombatController.GetAnimNormalizedTime() >= 0.62f)
					{
						//ParticlesLeftToRight
						closeCombatController.StartParticleGhoaulAttack(oldDirection);
						particlesStarted = true;
					}
					else if(oldDirection == 2 && closeCombatController.GetAnimNormalizedTime() >= 0.58f)
					{
						//ParticlesRightToLeft
						closeCombatController.StartParticleGhoaulAttack(oldDirection);
						particlesStarted = true;
					}
				}
			}
		}
	}
}
