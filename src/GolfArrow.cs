using UnityEngine;

public class GolfArrow : MonoBehaviour {
	
	/// <summary>
	/// A value set in the Inspector replaces this default.
	/// </summary>
	public float totalPower = 28;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnGUI()
	{
	}
}
