/*
 * Draws an on-screen Create button that spawns a golfPrefab instance at this object's pose and
 * passes it the shared dirObj. TestFun and TestExit only log the current real time.
 */
using UnityEngine;

public class GolfBallController : MonoBehaviour {
	
	public GameObject golfPrefab;
	
	GameObject golfInstance;
	
	public GameObject dirObj;
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(10, 170, 50, 30), "Create"))
		{
			// Only one instance is kept, so the previous one is destroyed first.
			if(golfInstance != null)
			{
				Destroy(golfInstance);
			}
			
			golfInstance = Instantiate(golfPrefab, transform.position, transform.rotation) as GameObject;
			golfInstance.GetComponent<GolfBall>().dirObj = dirObj;
		}
	}
	
	public void TestFun()
	{
		Debug.Log("A " + Time.realtimeSinceStartup);
	}
	
	public void TestExit()
	{
		Debug.Log("CC " + Time.realtimeSinceStartup);
	}
}
