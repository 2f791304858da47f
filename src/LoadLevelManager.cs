/*
 * Sets the UI reference height, hides the background before the final level, then loads the level
 * named by LoadLevelInfo after half a second.
 */
using UnityEngine;

public class LoadLevelManager : MonoBehaviour {
	
	private float m_timer;		
	public UITexture bgTexture;

	// Use this for initialization
	void Awake () {
		UIRoot root = GetComponent<UIRoot>();	
		
		int remainder = (Screen.height % 768);
		int remainder2 = (Screen.height % 640);
		
		root.manualHeight = Screen.height;
		
		// An exact multiple of 768 wins, then 640; e.g. 1536 gives 768, otherwise the screen
		// height is kept.
		if (remainder == 0)
		{
			root.manualHeight = 768;
		}
		else if (remainder2 == 0)
		{
			root.manualHeight = 640;
		}
		
		if(LoadLevelInfo.GetLvlName() == "EndLevel")
		{
			bgTexture.enabled = false;
		}
		Time.timeScale = 1;
	}
	
	void Start()
	{
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// m_timer stops growing once past 0.5, so the load is requested once.
		if (m_timer <= 0.5f)
		{
			m_timer += Time.deltaTime;
			
			if (m_timer >= 0.5f)
			{
				
				Application.LoadLevel(LoadLevelInfo.GetLvlName());
			}
		}
	}
}
