/*
 * Handles the buttons of the arcade panel, and each button hides the panel. The start button fades
 * the camera, shows a loading prefab and loads a scene chosen by the game type given through
 * SetGame. The Facebook button sends a Facebook action that names FBFinish for the GameManager
 * object and shows the reward object.
 */
using UnityEngine;

public class MinigamePanel : MonoBehaviour {

	MachineGameType typeArcadeGame = MachineGameType.No_arcade;

	public GameObject facebookReward;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	void OnFBButtonClicked()
	{
		FacebookEventListener.DoFacebookAction(Global.Instance.gameManager.gameObject, "FBFinish", true);
		HidePanel();
		facebookReward.SetActiveRecursively(true);

	}
	void OnStartButtonClicked()
	{	
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2, "oncomplete", "FadeOut", "oncompletetarget", this));
		HidePanel();
		Instantiate(Resources.Load("LoadingPaneliPhonePre"));

		// Minigolf and Ninjas both load loadSceneMinigolf; the default No_arcade, or any other
		// value, loads nothing.
		switch(typeArcadeGame)
		{
		case MachineGameType.Minigolf:
			Application.LoadLevel("loadSceneMinigolf");
			break;
		case MachineGameType.Ninjas:
			Application.LoadLevel("loadSceneMinigolf");
			break;
		}
	}

	void FadeOut()
	{
		Debug.Log("FadeOutComplete");
	}
	
	void OnCancelButtonClicked()
	{
		GameManager.SetWalkState(0.2f);
		HidePanel();
	}
	
	void HidePanel()
	{
		gameObject.SetActiveRecursively(false);	
	}

	public void SetGame(MachineGameType TypeArcadeGame)
	{
		typeArcadeGame = TypeArcadeGame;
	}
}
