/*
 * Drives the splash screen. Awake sets the iPad layout with a manual height of 768, hides the
 * credits and the two menu objects and shows the logo. After two seconds, Update swaps the logo
 * for those objects. The public methods start the game, open the credits or open an external page.
 */
using UnityEngine;

public class SplashInteraction : MonoBehaviour {
	
	public UIRoot SplashUIRoot;
	
	public UITexture SplashIpad;
	public UITexture SplashIphone;
	
	public GameObject objToActivate1;
	public GameObject objToActivate2;
	public GameObject logo;
	
	public GameObject creditsPanel;
	
	float logoTimer = 0;
	public GameObject oldDevices;
	bool isOldDevice = false;
	
	void Awake()
	{	
		isOldDevice = false;

		
		
		SplashUIRoot.manualHeight = 768;
		
		SplashIphone.enabled = false;
		SplashIpad.enabled = true;
		
		creditsPanel.SetActiveRecursively(false);
		objToActivate1.SetActiveRecursively(false);
		objToActivate2.SetActiveRecursively(false);
		logo.SetActiveRecursively(true);
	}
	
	void Start()
	{
		logoTimer =0;
	}
	
	void Update()
	{
		// Once logoTimer reaches 2 it stops growing, so the swap happens only once.
		if (logoTimer < 2)
		{
			logoTimer +=Time.deltaTime;
			
			if (logoTimer>=2)
			{
				objToActivate1.SetActiveRecursively(true);
				objToActivate2.SetActiveRecursively(true);
				logo.SetActiveRecursively(false);
			}
		}	
	}
	
	public void StartGame()
	{
		// isOldDevice is private and only ever set to false, so StartGame loads loadScene.
		if (isOldDevice) //Device anunsiat!
		{
			Application.LoadLevel("loadSceneMinigolf");
		}
		else //Tots correctes!
		{
			Application.LoadLevel("loadScene");
		}
	}
	
	public void ShowCredits()
	{
		creditsPanel.SetActiveRecursively(true);
	}
	
	public void FBApply()
	{
		Application.OpenURL("http://www.facebook.com/officialstargatesg1");
	}
}
