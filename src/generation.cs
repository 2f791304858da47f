using UnityEngine;

/// <summary>
/// Both callbacks are empty, so this component does nothing at runtime.
/// </summary>
public class Generation: MonoBehaviour {
	// Use this for initialization
	private void Awake() {}
	// Update is called once per frame
	private void Update()  {}
}
