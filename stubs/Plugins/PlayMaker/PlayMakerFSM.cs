// Stand-in for PlayMaker's PlayMakerFSM component: runs one Fsm on its GameObject.
using UnityEngine;
using HutongGames.PlayMaker;

public class PlayMakerFSM : MonoBehaviour {
	// The graph lives in plain fields of the Fsm, so Instantiate copies it; the back references
	// (owner, fsm of each action) are set again from this component before it runs.
	[HideInInspector] public Fsm fsm = new Fsm();

	public Fsm Fsm {
		get { fsm.Bind(this); return fsm; }
	}

	void Start() {
		fsm.Bind(this, true);
		fsm.Start();
	}

	void Update() {
		fsm.Bind(this);
		fsm.Update();
	}
}
