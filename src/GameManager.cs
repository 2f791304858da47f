/*
 * Sets up each scene and holds game-wide static state. Awake makes sure a single plugins object
 * exists. Start loads the item database, starts music and an analytics session, and restores
 * unlocked doors from PlayerPrefs. Static methods switch between Walk and Menu by toggling the
 * player, the 2D camera and the audio listener, and Update runs delayed switches through countdown
 * fields. On quit, the session's static dictionaries are joined into one analytics event.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Prefab that Awake instantiates only when no object named "Plugins_Dir" is in the scene.
	/// </summary>
	public GameObject Plugins;
	
	[DllImport ("__Internal")]
	public static extern System.Boolean IsCanada();
	
 	public static GameObject selectedObj;
	public static ItemsDataBase itemsDataBase;
	public static SoundManager soundManager;
	public static bool hammondDoorUnlocked = false;
	public static bool artGalleryDoorUnlocked = false;
	public GameObject facebookButton;
	public static int numberOfVisitedRooms = 0;
	/// <summary>
	/// Read at quit, where each entry becomes a "room_N" key, numbered from 1 in list order.
	/// </summary>
	public static List<string> visitedRooms = new List<string>();
	public static Dictionary<string, string> timeInRoomDic = new Dictionary<string, string>();
	public static Dictionary<string, string> itemClicked = new Dictionary<string, string>();
	public static Dictionary<string, string> socialNetworkClick = new Dictionary<string, string>();
	public static GameStateMachine stateMachine = GameStateMachine.Walk;
	/// <summary>
	/// True only when this Awake created Plugins_Dir, so Start opens an analytics session only on
	/// that load.
	/// </summary>
	private bool firstTimePluginsLoading = false;
	
	public float MusicVolume = 0.2f;
	
	/// <summary>
	/// A value of -1 means no switch is pending; any other value is the seconds left, counted down
	/// in Update.
	/// </summary>
	private static float delayWalkState = -1.0f;
	private static float delayMenuState = -1.0f;

	private void Awake() {
		firstTimePluginsLoading = false;
		GameObject PluginsDir = GameObject.Find("Plugins_Dir");
		if (PluginsDir == null) {
			PluginsDir = (GameObject) Instantiate(Plugins);
			PluginsDir.name = "Plugins_Dir";
			firstTimePluginsLoading = true;
		}
		
		Global.instance = null;
		
		// Once "FacebookDone" is stored, the button is hidden on every later load.
		if (PlayerPrefs.HasKey ("FacebookDone")) {
			facebookButton.SetActiveRecursively (false);
		}
	}
	
	// Use this for initialization
	void Start () {		
		// Static fields keep their values across scene loads, so the state is reset here.
		GameManager.stateMachine = GameStateMachine.Walk;
		
		bool country = false;

		GameManager.itemsDataBase = new ItemsDataBase();
		if (country) {
			GameManager.itemsDataBase.LoadFromFile("US");					
		}
		else {
			GameManager.itemsDataBase.LoadFromFile("CA");
		}
		
		selectedObj = null;
		

		// SoundManager is added only when a clip is set; otherwise the static soundManager keeps
		// whatever it held before.
		if (Global.Instance.gameParams.AudioClipSound != null)
		{
			soundManager = gameObject.AddComponent("SoundManager") as SoundManager;
			soundManager.PlaySound(Global.Instance.gameParams.AudioClipSound, MusicVolume, true);
		}

		if (firstTimePluginsLoading) {
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
		}
		
		// These run in Start, after Awake has run on the scene's objects, so the FindObjectsOfType
		// scans can see them.
		CheckHammondDoor();
		CheckArtGalleryDoor();
				
	}
	
	// Update is called once per frame
	void Update () {
		if (delayWalkState != -1.0f) {
			// Clamping to 0 lets the exact equality test below succeed, for example 0.5 → 0.2
			// after a 0.3 s frame → 0 on the next frame, which fires SetWalkState.
			delayWalkState = Mathf.Max (0.0f, delayWalkState-Time.deltaTime);
			if (delayWalkState == 0.0f) {
				delayWalkState = -1.0f;
				GameManager.SetWalkState();
			}
		}
		
		if (delayMenuState != -1.0f) {
			delayMenuState = Mathf.Max (0.0f, delayMenuState-Time.deltaTime);
			if (delayMenuState == 0.0f) {
				delayMenuState = -1.0f;
				GameManager.SetMenuState();
			}
		}		 
	}
	
	/// <summary>
	/// Unlike SetMenuState, this leaves the 2D camera active.
	/// </summary>
	public static void SetMenuState2() {
		GameManager.stateMachine = GameStateMachine.Menu;
		Global.Instance.gameParams.PlayerCamera.GetComponent<AudioListener>().enabled = false;
		Global.Instance.gameParams.Player.gameObject.active = false;
	}
	
	public static void SetMenuState() {
		GameManager.stateMachine = GameStateMachine.Menu;
		Global.Instance.gameParams.PlayerCamera.GetComponent<AudioListener>().enabled = false;
		Global.Instance.gameParams.camera2D.gameObject.active = false;
		Global.Instance.gameParams.Player.gameObject.active = false;
	}
	
	public static void SetWalkState() {
		GameManager.stateMachine = GameStateMachine.Walk;
		Global.Instance.gameParams.PlayerCamera.GetComponent<AudioListener>().enabled = true;
		Global.Instance.gameParams.camera2D.gameObject.active = true;
		Global.Instance.gameParams.Player.gameObject.active = true;
	}
	
	/// <summary>
	/// The listener is turned off at once, and the rest of SetMenuState runs when the countdown
	/// ends. A delay of 0 fires on the next Update, and a delay of -1 never fires.
	/// </summary>
	public static void SetMenutate(float delay) {
		delayMenuState = delay;
		Global.Instance.gameParams.PlayerCamera.GetComponent<AudioListener>().enabled = false;
	}
	
	/// <summary>
	/// Turns the listener on at once, and SetWalkState() runs when Update's countdown reaches 0.
	/// </summary>
	public static void SetWalkState(float delay) {
		delayWalkState = delay;
		Global.Instance.gameParams.PlayerCamera.GetComponent<AudioListener>().enabled = true;
	}
	
	void OnApplicationQuit() {
		Dictionary<string, string> visitedRoomsDic = new Dictionary<string, string>();
		visitedRoomsDic.Add("numberRooms", GameManager.visitedRooms.Count.ToString());
		int i = 1;
		foreach (string room in GameManager.visitedRooms) {
			visitedRoomsDic.Add("room_"+i, room);
			i++;
		}
		
		Dictionary<string, string> reservedKeyword = new Dictionary<string, string>();
		// string.Join formats each pair as "[key, value]", for example rooms Lobby and Hall give
		// "[numberRooms, 2],[room_1, Lobby],[room_2, Hall]".
		reservedKeyword.Add("VisitedRooms", string.Join(",", visitedRoomsDic));
		reservedKeyword.Add("TimeInRoomDic", string.Join(",", GameManager.timeInRoomDic));
		reservedKeyword.Add("ClickedItems", string.Join(",", GameManager.itemClicked));
		reservedKeyword.Add("SocialNetworkClick", string.Join(",", GameManager.socialNetworkClick));
		
		FlurryAndroid.logEvent("EventS", reservedKeyword);
	}

	
	private void CheckHammondDoor() {
		
		// The flag is stored as an int, and any nonzero value reads as true.
		if (PlayerPrefs.HasKey ("HammondDoorUnlocked"))
			hammondDoorUnlocked = Convert.ToBoolean(PlayerPrefs.GetInt("HammondDoorUnlocked"));
		else
			hammondDoorUnlocked = false;
	
		if (hammondDoorUnlocked) {
			InteractiveObject[] interObjects = (InteractiveObject[]) FindObjectsOfType(typeof(InteractiveObject));
			foreach(var interObj in interObjects) {
				// Each Quiz object with a target plays the door-open animation on that target and
				// is then hidden.
				if (interObj.iType == InteractiveType.Quiz && interObj.ObjectToActivate) {
					interObj.ObjectToActivate.animation.Play ("Hammond_Door_open");
					interObj.transform.gameObject.SetActiveRecursively (false);
				}
			}
		}
	}
	
	
	private void CheckArtGalleryDoor() {
		if (PlayerPrefs.HasKey ("ArtGalleryDoorUnlocked"))
			artGalleryDoorUnlocked = Convert.ToBoolean(PlayerPrefs.GetInt("ArtGalleryDoorUnlocked"));
		else
			artGalleryDoorUnlocked = false;

		
		if (artGalleryDoorUnlocked) {
			InteractiveObject[] interObjects = (InteractiveObject[]) FindObjectsOfType(typeof(InteractiveObject));
			foreach(var interObj in interObjects) {
				if (interObj.iType == InteractiveType.Purchase && interObj.PurchaseDoorToActivate) {
					interObj.PurchaseDoorToActivate.SetActiveRecursively(false);
					interObj.gameObject.SetActiveRecursively (false);
					// Finish is called once for each matching Purchase object.
					Global.Instance.gameParams.danielController.Finish ();
				}
			}
		}
	}
	
	/// <summary>
	/// Writes the flag only if no key exists yet. The scene's door objects change only when
	/// CheckArtGalleryDoor runs in a later Start.
	/// </summary>
	public void DoPurchase() {
		if (!PlayerPrefs.HasKey ("ArtGalleryDoorUnlocked")) {
			PlayerPrefs.SetInt("ArtGalleryDoorUnlocked", 1);
			artGalleryDoorUnlocked = true;
			PlayerPrefs.Save ();
		}
			
	}
	
	public void LoadSpecialMenu() {
		// The state is set to Exit before the new level loads.
		GameManager.stateMachine = GameStateMachine.Exit;
		Application.LoadLevel ("SpecialMenu");
	}
}
