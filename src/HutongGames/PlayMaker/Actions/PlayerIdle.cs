/*
 * Player idle state. On entry it picks the idle clip from the event and the state it came from,
 * and on update it turns a swipe into a parry or a basic attack. Dodge-end events play that side's
 * end clip before idle, and coming from Block plays the block end clip before idle. After a parry,
 * idle starts at once; otherwise it cross-fades in.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	///   Player Idle state.
	/// </summary>
	[ActionCategory("CloseCombat")]
	[Tooltip("Player Idle state.")]
	public class PlayerIdle : FsmStateAction
	{
		private string oldEventName;
		
		private string oldStateName;
		
		private CloseCombatController closeCombatController;
		
		/// <summary>
		/// Each name's position in this array is cast to PlayerLastEvents, so the array order must
		/// match that enum; the same holds for statesNames and PlayerLastStates.
		/// </summary>
		private string[] eventsNames =
		{
			string.Empty,
			"DodgeEndLeft",
			"DodgeEndRight"
		};
		
		private string[] statesNames =
		{
			"Block",
			"attack_parryDone"
		};
		
		public override void OnEnter()
		{
			this.oldEventName = ((base.Fsm.LastTransition != null) ? base.Fsm.LastTransition.EventName : "START");
			
			this.oldStateName = ((base.Fsm.PreviousActiveState != null) ? base.Fsm.PreviousActiveState.Name : null);
			
			closeCombatController = base.Owner.GetComponent<CloseCombatController>();
			
			// Clears any swipe left buffered by an attack state.
			closeCombatController.nextSwipeType = SwipeType.none;
			
			PlayerLastEvents eventID = GetEventID();
			PlayerLastStates stateID = GetStateID();
			
			switch(eventID)
			{
				case PlayerLastEvents.Idle:
				
					if(stateID == PlayerLastStates.Block)
					{
						closeCombatController.CrossfadeAnimation("Anim_Player_Block_End", 0.1f);
				
						closeCombatController.SetNextAnimation("Anim_Player_Idle");
					}
					else if(stateID == PlayerLastStates.ParryDone)
					{
						closeCombatController.PlayAnimation("Anim_Player_Idle");
					}
					else
					{
						closeCombatController.CrossfadeAnimation("Anim_Player_Idle", 0.2f);
					}
				
				break;
				case PlayerLastEvents.DodgeEndLeft:
				
					closeCombatController.PlayAnimation("Anim_Player_Dodge_Left_End");
				
					closeCombatController.SetNextAnimation("Anim_Player_Idle");
				
				break;
				case PlayerLastEvents.DodgeEndRight:
				
					closeCombatController.PlayAnimation("Anim_Player_Dodge_Right_End");
				
					closeCombatController.SetNextAnimation("Anim_Player_Idle");
				break;
				default:
				
				break;
			}
		}
		
		private PlayerLastStates GetStateID()
		{
			for (int i = 0; i < this.statesNames.Length; i++)
			{
				if (this.oldStateName == this.statesNames[i])
				{
					return (PlayerLastStates)i;
				}
			}
			// A null or unlisted state name gives none, which takes the cross-fade branch.
			return PlayerLastStates.none;
		}
		
		private PlayerLastEvents GetEventID()
		{
			for (int i = 0; i < this.eventsNames.Length; i++)
			{
				if (this.oldEventName == this.eventsNames[i])
				{
					return (PlayerLastEvents)i;
				}
			}
			// Any event name not listed, including START, counts as Idle.
			return PlayerLastEvents.Idle;
		}

		public override void OnUpdate()
		{
			SwipeType sType = closeCombatController.CheckSwipes();
			
			if(sType != SwipeType.none)
			{
				closeCombatController.swipeType = sType;
				closeCombatController.nextSwipeType = SwipeType.none;
				
				bool currentIsCounter = closeCombatController.CanParry(closeCombatController.swipeType);
				
				if (currentIsCounter)
				{
					// A parry fires no event here; any other swipe fires BasicAttack.
					closeCombatController.DoParry();
				}
				else
				{
					base.Fsm.Event("BasicAttack");
				}
			}
		}
	}
}
