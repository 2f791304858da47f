/*
 * Block state kept alive by re-entry. Each entry marks the block as held and sets the camera's
 * block flag. Only an entry from another state plays the start clip and queues the idle clip.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player block state.
	/// </summary>
	[ActionCategory("CloseCombat")]
	[Tooltip("Player block state.")]
	public class PlayerBlock : FsmStateAction
	{
		private string oldStateName;
		
		private CloseCombatController closeCombatController;
		
		private const string stringBlockState = "Block";
		
		private bool isBlockPressed;

		public override void OnEnter()
		{
			CameraController.isBlockPressed = true;
			
			isBlockPressed = true;
			
			this.oldStateName = ((base.Fsm.PreviousActiveState != null) ? base.Fsm.PreviousActiveState.Name : null);
			 
			if (this.oldStateName == PlayerBlock.stringBlockState)
			{
				return;
			}
			
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			closeCombatController.CrossfadeAnimation("Anim_Player_Block_Start", 0.2f);
			
			closeCombatController.SetNextAnimation("Anim_Player_Block_Idle");
		}

		public override void OnUpdate()
		{
			// Only OnEnter sets the flag, so the action finishes on the second update after its
			// last entry.
			if(!isBlockPressed)
			{
				base.Finish();
			}
			
			isBlockPressed = false;
		}
	}
}
