// A held button of the combat interface (block, touch dodges): the press sends the player's FSM its
// event, and every frame while the button stays held it sends the held event (the block keeps its
// state alive, a dodge goes on as with a held arrow key).
using UnityEngine;

public class FsmHoldButton : MonoBehaviour
{
	public PlayMakerFSM fsm;
	public string pressEvent;
	public string heldEvent;
	bool held;

	void OnPress(bool pressed)
	{
		held = pressed;
		if (pressed)
			fsm.Fsm.Event(pressEvent);
	}

	void Update()
	{
		if (held)
			fsm.Fsm.Event(heldEvent);
	}
}
