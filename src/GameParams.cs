/*
 * Keeps scene references and settings in one component, which Global finds and caches. Awake
 * computes static physics layer numbers and a combined raycast mask from layer names. The instance
 * switches itself off in Awake, so it never gets per-frame calls.
 */
using UnityEngine;

public class GameParams : MonoBehaviour {
	public const float k_RAYCASTMAXDIST = 300f; // Maxim raycast distance in all game

	public const int ItemPadding = 30;
	public GameObject iconPrefab;

	public Camera  camera2D;
	public GameObject pointAndGoPlayer;
	public GameObject fpsPlayer;
	public Camera  pointAndGoCamera;
	public Camera  fpsCamera;
	
	public static int fakeColLayer;
	public static int wallLayer;
	public static int floorLayer;
	public static int triggerLayer;
	public static int hudLayer;

	public static int globalMask;
	
	public GameObject RootMenu;
	public GameObject RootMenuIphone;
	public GameObject SubItem;
	public GameObject SubItemIphone;
	public GameObject QuizMenu;
	public GameObject QuizMenuIphone;
	public GameObject PurchasePanel;
	public GameObject PurchasePanelIphone;
	public GameObject MinigamePanel;
	public GameObject MinigamePanelIphone;
	public GameObject FacebookPanel;

	public bool showElevator = true;
	public float WallDistance = 1f;
	public bool isIpad; // Para saber la resolución del dispositivo
	
	public AudioClip AudioClipSound;

	#region Player Param
	
	public float activationDistance; // en metros
	public float groupActivationDistance; // en metros
	
	/// <summary>
	/// Both player accessors return the point-and-go objects, never the FPS ones.
	/// </summary>
	public GameObject Player { get { return pointAndGoPlayer; } }
	public Camera PlayerCamera { get { return pointAndGoCamera; } }
		
	#endregion

	public DanielController danielController;

	public UIAtlas gizmosAtlas;
	public UIAtlas gizmosSDAtlas;
	public UIAtlas gizmosHDAtlas;

	void Awake(){
		enabled = false;	// this script is only to store the static info
		floorLayer = LayerMask.NameToLayer("Floor");
		wallLayer = LayerMask.NameToLayer("Walls");
		triggerLayer = LayerMask.NameToLayer("Trigger");
		hudLayer = LayerMask.NameToLayer("HUD");
		fakeColLayer = LayerMask.NameToLayer("FakeCol");
		// The mask sets one bit per layer index for the floor, walls, trigger and fake-collision
		// layers, but not HUD. For example, floor at layer 8 and walls at layer 9 would add 256
		// and 512.
		globalMask = (1 << floorLayer) | (1 << wallLayer) | (1 << triggerLayer) | (1 << fakeColLayer);
		gizmosAtlas.replacement =  gizmosHDAtlas; isIpad = true;
		isIpad = false;
		gizmosAtlas.replacement =  gizmosSDAtlas;
	}
}
