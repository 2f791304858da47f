using UnityEngine;

public class FacebookReward : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	/// <summary>
	/// Restores walk mode and hides the reward panel.
	/// </summary>
	void OnFinishFB()
	{
		GameManager.SetWalkState(0.2f);
		gameObject.SetActiveRecursively(false);
	}
}
