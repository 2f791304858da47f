/*
 * On enable, copies the current mode's top five best scores into the five labels.
 */
using UnityEngine;

public class GolfScore : MonoBehaviour {
	public GolfGame golfGame;
	
	public UILabel[] score;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
		if(golfGame.gameMode == GameMode.lifes)
		{
			// Needs five labels and at least five list entries.
			for(int i=0; i<5; i++)
			{
				score[i].text = string.Empty+golfGame.bestScoreLife[i];	
			}
		}else if(golfGame.gameMode == GameMode.forever)
		{
			for(int i=0; i<5; i++)
			{
				score[i].text = string.Empty+golfGame.bestScoreForever[i];	
			}
		}
	}
}
