using UnityEngine;

/// <summary>
/// Every callback is empty, so this component has no runtime effect.
/// </summary>
public class ReplicatorTes : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
