/*
 * Opening menu. Awake makes sure an object named Plugins_Dir exists, creating it from the Plugins
 * prefab if none is found and noting that this was the first load. It also shows the purchased or
 * not-purchased object based on a saved flag. Start uses the first-load note to start the Flurry
 * session and hides the credits panel, and the Press handlers log an event before loading their
 * scene.
 */
using UnityEngine;

public class SpecialMenuManager : MonoBehaviour
{
	public GameObject creditsPanel;
	public GameObject Plugins;
	private bool firstTimePluginsLoading;
	public GameObject TealNotPurchased;
	public GameObject TealPurchased;
	
	void Awake()
	{
		firstTimePluginsLoading = false;
		
		// GameObject.Find only returns active objects, so this lookup depends on the plugins
		// object still being active.
		GameObject GO_Plugins = GameObject.Find("Plugins_Dir");
        if (GO_Plugins == null)
        {
			GO_Plugins = (GameObject)Instantiate(Plugins);
			GO_Plugins.name = "Plugins_Dir";
			firstTimePluginsLoading = true;
		}
		
		int isTealPurchased = PlayerPrefs.GetInt("isTealPurchased", 0);
		// Any saved value other than 0 counts as purchased.
		if (isTealPurchased == 0)
		{
			TealNotPurchased.SetActiveRecursively(true);
			TealPurchased.SetActiveRecursively(false);
		}
		else
		{
			TealNotPurchased.SetActiveRecursively(false);
			TealPurchased.SetActiveRecursively(true);
		}
	}
	
	void OnApplicationFocus()
	{
	}
	
	void OnApplicationPause() {
	}
	
	// Use this for initialization
	void Start ()
	{
		if (firstTimePluginsLoading)
		{
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
		}
		
		
		// Every device except this exact model string drops one quality level, once a run, when
		// this scene created the plugins object.
		if (firstTimePluginsLoading && string.Compare(SystemInfo.deviceModel, "samsung GT-I9100") != 0)
		{
			QualitySettings.DecreaseLevel(true);
		}
		
		creditsPanel.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Press_Command()
	{
		FlurryAndroid.logEvent("Command Center Started");
		Application.LoadLevel("loadScene");
	}
	
	public void Press_Golf()
	{
		FlurryAndroid.logEvent("MiniGolf Started");
		Application.LoadLevel("loadSceneMinigolf");
	}
	
	public void Press_TealcPurchase()
	{
		FlurryAndroid.logEvent("TealC Purchase Screen Started");
		Application.LoadLevel("SpecialTealPurchase");
	}
	
	public void Press_TealcPlay()
	{
		FlurryAndroid.logEvent("Tealc Play Started");
		Application.LoadLevel("MainMenu");
	}
	
	public void StartCredits()
	{
		creditsPanel.SetActiveRecursively(true);
	}
	
	public void EndCredits()
	{
		creditsPanel.SetActiveRecursively(false);
	}
	
	public void FBApply()
	{
		Application.OpenURL("http://www.facebook.com/officialstargatesg1");
	}
}
