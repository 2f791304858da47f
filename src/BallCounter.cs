/*
 * Hides entries of activeBalls whenever golfGame's ball count changes, and shows every entry again
 * each time this component is enabled.
 */
using UnityEngine;

public class BallCounter : MonoBehaviour {
	
	public GolfGame golfGame;
	public GameObject[] activeBalls;
	
	int numBalls = -1;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(numBalls != golfGame.ballNumber)
		{
			numBalls = golfGame.ballNumber;
			// With 5 entries and ballNumber 2, startIndex is 3, so entries 3 and 4 are hidden.
			int startIndex = activeBalls.Length - numBalls;
			for(int i=startIndex; i<activeBalls.Length; ++i)
			{
				activeBalls[i].SetActiveRecursively(false);
			}
		}
	}
	
	void OnEnable()
	{
		for(int i=0; i<activeBalls.Length; ++i)
		{
			activeBalls[i].SetActiveRecursively(true);	
		}
	}
}
